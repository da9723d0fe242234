// A pickup worth more than a coin; its value is set in its prefab.
public class Gift : Coin {
}
