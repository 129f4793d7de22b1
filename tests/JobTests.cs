/*
 * These tests drive MedaiPlayerSampleSphereGUI through the stub engine, one fresh scene per test.
 * The constructor resets the engine's static state, builds the cameras and player, and sends
 * Start. Frame then sends an optional command and Update, and returns only that frame's standard
 * output, which is the activity's calls. Each test asserts on those lines or on player, camera and
 * transform fields that it sets or reads directly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using State = MediaPlayerCtrl.MEDIAPLAYER_STATE;

// One scene a test: three tagged cameras, the player and the script on objects of their own; the activity's calls are read from standard output.
public class JobTests
{
	/// <summary>
	/// Standard output is redirected here, so every activity call and every logged exception lands
	/// in this writer.
	/// </summary>
	StringWriter output = new StringWriter();
	Camera main, left, right;
	MediaPlayerCtrl player;
	GameObject obj;

	public JobTests()
	{
		// These fields are static and outlive a test instance, so each is reset; otherwise
		// FindGameObjectWithTag could return a camera left over from an earlier test, because
		// scene.Find returns the first match.
		Console.SetOut(output);
		GameObject.scene.Clear();
		Input.touches = new Touch[0];
		Cardboard.SDK.VRModeEnabled = true;
		AndroidJavaObject.live = 0;
		main = new GameObject { tag = "MainCamera" }.AddComponent<Camera>();
		left = new GameObject { tag = "left" }.AddComponent<Camera>();
		right = new GameObject { tag = "right" }.AddComponent<Camera>();
		player = new GameObject().AddComponent<MediaPlayerCtrl>();
		obj = new GameObject();
		obj.AddComponent<MedaiPlayerSampleSphereGUI>().scrMedia = player;
		// Start must run before any Frame, since the tests rely on it to find the tagged eye
		// cameras.
		obj.SendMessage("Start");
	}

	// Sends the command, if any, then Update; returns what the activity received in that frame.
	string Frame(string command = null, string arg = "")
	{
		// Clearing first limits the returned text to this one frame, so DoesNotContain checks can
		// prove that a call was not repeated.
		output.GetStringBuilder().Clear();
		if (command != null)
			obj.SendMessage(command, arg);
		obj.SendMessage("Update");
		return output.ToString();
	}

	/// <summary>
	/// Plays from 0 with a 60000 ms duration, then leaves the player at END at position at; the
	/// caller's next Frame decides whether that is a stall.
	/// </summary>
	void StallAtEnd(int at)
	{
		player.duration = 60000;
		Frame("Play", "0");
		player.position = at;
		player.state = State.END;
	}

	[Fact]
	public void SplitScreenPutsTheEyeCamerasFoundByStartOverTheMainCamera()
	{
		Frame("SetSpanScreen", "1");
		// The tuple order is left, right, main.
		Assert.Equal((0f, 0f, -1f), (left.depth, right.depth, main.depth));
		Frame("SetSpanScreen", "0");
		Assert.Equal((-1f, -1f, 0f), (left.depth, right.depth, main.depth));
	}

	[Fact]
	public void DurationIsReportedUntilKnownThenOnce()
	{
		Assert.DoesNotContain("setInfo", Frame());
		Assert.Contains("setInfo(0)", Frame("setScrFileName", "a.mp4"));
		Assert.Contains("setInfo(0)", Frame());
		player.duration = 60000;
		Assert.Contains("setInfo(60000)", Frame());
		Assert.DoesNotContain("setInfo", Frame());
	}

	[Fact]
	public void EachFrameReportsTheProgress()
	{
		player.position = 1234;
		Assert.Contains("HandMessage(1234)", Frame());
		Assert.Equal(0, AndroidJavaObject.live);
	}

	[Fact]
	public void PlayAndPause()
	{
		Assert.Contains("debugPrint(play state is not end)", Frame("Play", "0"));
		Assert.Equal(State.PLAYING, player.state);
		Frame("Pause", "x");
		Assert.Equal(State.PAUSED, player.state);
	}

	[Fact]
	public void LoadingBarIsHiddenOnPlayAndShownOnceOnAStall()
	{
		Assert.Contains("SetLoadingBar(0)", Frame("Play", "0"));
		Assert.DoesNotContain("SetLoadingBar", Frame());
		player.state = State.NOT_READY;
		player.position = 5000;
		string stall = Frame();
		Assert.Contains("debugPrint(current=5000)", stall);
		Assert.Contains("SetLoadingBar(1)", stall);
		Assert.DoesNotContain("SetLoadingBar", Frame());
	}

	[Theory]
	[InlineData(59000, true)]
	[InlineData(60000, false)]
	public void EndIsAStallOnlyBeforeTheDuration(int at, bool stall)
	{
		// With 59000 the end falls before the 60000 duration and counts as a stall; with 60000 it
		// equals the duration and does not.
		StallAtEnd(at);
		Assert.Equal(stall, Frame().Contains("SetLoadingBar(1)"));
	}

	[Fact]
	public void PlayAfterAStallAtEndReloadsAndSeeksOnceWhenReady()
	{
		StallAtEnd(30000);
		Frame();
		Assert.Contains("HandMessage(30000)", Frame("Play", "30000"));
		Assert.Equal((State.NOT_READY, 30000), (player.state, player.position));
		player.state = State.READY;
		player.position = 0;
		Assert.Contains("debugPrint(continue30000)", Frame());
		Assert.Equal(30000, player.position);
		// Resetting to 0 and running another frame shows that the seek to 30000 happens only once.
		player.position = 0;
		Frame();
		Assert.Equal(0, player.position);
	}

	[Fact]
	public void PlayZeroAfterAStallAtEndPlaysAtOnce()
	{
		StallAtEnd(30000);
		Frame();
		Frame("Play", "0");
		Assert.Equal((State.PLAYING, 0), (player.state, player.position));
	}

	[Fact]
	public void SeekToMovesThePlayer()
	{
		Assert.Contains("HandMessage(4200)", Frame("SeekTo", "4200"));
	}

	[Theory]
	[InlineData("setGycroscope")]
	[InlineData("SetSpanScreen")]
	public void GyroscopeAndSplitScreenAddTheHeadAndStopDrags(string command)
	{
		Frame(command, "1");
		Assert.NotNull(obj.GetComponent<CardboardHead>());
		Assert.False(Cardboard.SDK.VRModeEnabled);
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2 { x = 10, y = 5 } } };
		Frame();
		Assert.Equal(new Vector3(), obj.transform.localEulerAngles);
		Frame(command, "0");
		Assert.Null(obj.GetComponent<CardboardHead>());
	}

	[Theory]
	[InlineData("0", TouchPhase.Began, true)]
	[InlineData("1", TouchPhase.Began, false)]
	[InlineData("0", TouchPhase.Moved, false)]
	public void ATapIsReportedOnlyWhenItBeginsWithTheToolbarHidden(string show, TouchPhase phase, bool reported)
	{
		Input.touches = new[] { new Touch { phase = phase } };
		Assert.Equal(reported, Frame("SetShowToolBar", show).Contains("setTouch()"));
	}

	[Fact]
	public void EachTouchDeltaTurnsTheView()
	{
		Input.touches = new[] {
			new Touch { deltaPosition = new Vector2 { x = 10, y = 5 } },
			new Touch { deltaPosition = new Vector2 { x = 2, y = 1 } } };
		Frame();
		// Each angle is a sum of the deltas with the axes swapped: x is 5+1=6 and y is 10+2=12.
		Assert.Equal(new Vector3(6, 12, 0), obj.transform.localEulerAngles);
	}

	[Fact]
	public void ANonNumericArgumentIsLoggedAndTheFrameGoesOn()
	{
		// "abc" makes Play throw a FormatException, which SendMessage logs; Update still runs and
		// reports position 0.
		string frame = Frame("Play", "abc");
		Assert.Contains("FormatException", frame);
		Assert.Contains("HandMessage(0)", frame);
	}
}
