// Stand-in for the video player plugin's MediaPlayerCtrl. It decodes nothing: its state, position and
// duration (ms) are what a real player would report, and the host sets them.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }

	public string m_strFileName = string.Empty;
	public MEDIAPLAYER_STATE state;
	public int position;
	public int duration;

	public MEDIAPLAYER_STATE GetCurrentState() => state;
	public int GetSeekPosition() => position;
	public int GetDuration() => duration;
	public void Play() => state = MEDIAPLAYER_STATE.PLAYING;
	public void Pause() => state = MEDIAPLAYER_STATE.PAUSED;
	public void SeekTo(int ms) => position = ms;

	// Reloads the file at ms; it stays NOT_READY until the host reports READY.
	public void SetLoad(int ms)
	{
		position = ms;
		state = MEDIAPLAYER_STATE.NOT_READY;
	}
}
