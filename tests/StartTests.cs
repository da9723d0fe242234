using Xunit;

public class StartTests
{
	[Fact]
	public void TheLevelLoadsOnTheMenuWithTheSdkReady()
	{
		Game.Start();
		Assert.StartsWith("panels: Menu\n", Game.Screen() + "\n");
		Assert.Contains("SdkBridge.SDK_Init", Game.log.ToString());
		Assert.Contains("SdkBridge.PAY_Init", Game.log.ToString());
	}
}
