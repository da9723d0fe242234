/*
 * Drives the settings, language, help, recording and capture features from the menu. It checks
 * PlayerPrefs, the recorder state reported by SdkBridge, log lines and files in the fresh data
 * folder. FirstCapture subclasses CaptureCam only to reach its static hasInit flag.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	class FirstCapture : CaptureCam
	{
		/// <summary>
		/// After this, the next CaptureCam acts as the first one again.
		/// </summary>
		public static void Forget() { hasInit = false; }
	}

	[Fact]
	public void TheLanguageScreenSwitchesAndReturnsToSettings()
	{
		Game.Start();
		Game.Do("click UI/Menu/Settings", "click UI/Settings/Language", "click UI/Language/ZH");
		Assert.Equal("ZH", PlayerPrefs.GetString("Language"));
		Assert.True(Game.Shown("UI/Settings"));
		Game.Do("click UI/Settings/Language", "click UI/Language/EN");
		Assert.Equal("EN", PlayerPrefs.GetString("Language"));
		Game.Do("click UI/Settings/Language", "click UI/Language/Close");
		Assert.True(Game.Shown("UI/Settings"));
		Game.Do("click UI/Settings/Help", "click UI/Settings/Close");
		Assert.True(Game.Shown("UI/Menu"));
		string log = Game.Log();
		Assert.Contains("Tool_EmailNewSupportTicket", log);
		// The test makes nine clicks (3, 2, 2 and 2), and each must log ClickButton once.
		Assert.Equal(9, log.Split("Sound ClickButton").Length - 1);
	}

	[Fact]
	public void TheRecordingPanelReachesTheRecorder()
	{
		Game.Start();
		Game.Do("click UI/Menu/Recording");
		Assert.False(Game.Shown("UI/Recording/Share"));
		Game.Do("click UI/Recording/Record");
		// The record icon reads ButtonIcons_36 while recording and ButtonIcons_35 once recording
		// stops.
		Assert.Equal("ButtonIcons_36", Game.Manager.menuPanel.everyPlayPanel.record.spriteName);
		Assert.True(SdkBridge.EP_IsRecording());
		Game.Do("click UI/Recording/Record");
		Assert.Equal("ButtonIcons_35", Game.Manager.menuPanel.everyPlayPanel.record.spriteName);
		Assert.False(SdkBridge.EP_IsRecording());
		Game.Do("click UI/Recording/Share", "click UI/Recording/Feed", "click UI/Recording/Face", "click UI/Recording/Face", "click UI/Recording/Face");
		Assert.Contains("EP_ShowSharingModal", Game.Log());
		// Three Face clicks leave the face camera off; the fourth starts it.
		Assert.False(SdkBridge.EP_FaceCamIsSessionRunning());
		Game.Do("click UI/Recording/Face");
		Assert.True(SdkBridge.EP_FaceCamIsSessionRunning());
		Game.Do("click UI/Recording/Close");
		Assert.True(Game.Shown("UI/Menu"));
	}

	[Fact]
	public void OnlyTheFirstCaptureCamClearsOldPicturesAndACaptureIsShown()
	{
		Game.Start();
		string old = Path.Combine(Application.persistentDataPath, "old.png");
		File.WriteAllText(old, "");
		Game.Manager.GameReset();
		Game.Do("frames 2");
		// The capture camera has already initialized, so this reset leaves old.png in place.
		Assert.True(File.Exists(old));
		FirstCapture.Forget();
		Game.Manager.GameReset();
		Game.Do("frames 2");
		// With hasInit cleared, the reset deletes the old picture.
		Assert.False(File.Exists(old));

		UITexture photo = new GameObject("Photo").AddComponent<UITexture>();
		// The capture fills the texture at screen width and also writes Share.png.
		Game.Manager.CaptureScreen(photo);
		Assert.Equal(UnityEngine.Screen.width, photo.mainTexture.width);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Share.png")));
	}
}
