/*
 * Checks that a fresh start shows the menu and logs the SDK and payment setup calls.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void TheLevelLoadsOnTheMenuWithTheSdkReady()
	{
		Game.Start();
		Assert.StartsWith("panels: Menu;", Level.Screen());
		Assert.Contains("SdkBridge.SDK_Init", Game.log.ToString());
		Assert.Contains("SdkBridge.PAY_Init", Game.log.ToString());
	}
}
