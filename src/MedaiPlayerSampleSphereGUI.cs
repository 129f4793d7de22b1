/*
 * Drives a video sphere from a MediaPlayerCtrl and reports its status to the hosting Android
 * activity. Each frame, Update reads the player state. On NOT_READY, or on END before the duration
 * is reached, it saves the position and asks the activity to show a loading bar; on PLAYING it
 * hides the bar; on READY after a resume it seeks back to the saved position. It also forwards new
 * touches, rotates the object by touch drags unless split screen or gyroscope is on, sends the
 * duration once it is nonzero, and pushes the current position every frame. String-argument
 * methods parse integers and change playback, gyroscope, split-screen and toolbar state through
 * the shared bool fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedaiPlayerSampleSphereGUI : MonoBehaviour
{

	public MediaPlayerCtrl scrMedia;
	public Button paly;
	public Slider progress;
	public Button tuoluoyi;
	public Button fenping;

	public Text protex;

	bool issetDur = false; //是不是已经设置进度条了
	bool isgy = false;
	bool isShowToolBar = false;
	/// <summary>
	/// Starts true, so the first NOT_READY frame sends no show request. It flips only when a show
	/// or hide call is made, so each state change sends a single request.
	/// </summary>
	bool isShowLoadingBar = true;
	bool isSpanScreen = false;
	/// <summary>
	/// Set by Play when playback resumes from END; the READY case consumes it once to seek to pos.
	/// </summary>
	bool isContinue = false;

	/// <summary>
	/// Position in the units of GetSeekPosition, saved when loading starts or taken from Play's
	/// argument.
	/// </summary>
	int pos;



	Camera leftEye;
	Camera rightEye;
	Camera main;

	// Use this for initialization
	void Start () { 
		// Start requires objects tagged "left" and "right" that carry Camera components, or the
		// lookups throw; SetSpanScreen later swaps their depths with the main camera.
		main = Camera.main;
		leftEye = GameObject.FindGameObjectWithTag ("left").GetComponent<Camera> ();
		rightEye = GameObject.FindGameObjectWithTag ("right").GetComponent<Camera> ();
	}
	
	// Update is called once per frame
	void Update () {
        switch (scrMedia.GetCurrentState())
        {
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY:
                {
                    if(!isShowLoadingBar)
                    {
                        pos = getCurrent();
                        debugPrint("没准备好");
                        debugPrint("current=" + getCurrent());
                        SetShowLoadingBar(1);
                        isShowLoadingBar = !isShowLoadingBar;
                    }

                }
                break;
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR:
                {
                }
                break;
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED:
                {
                }
                break;
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.END:
                {
                    // END with the position still short of the duration is treated as an
                    // interrupted load, not a finished video; reaching the duration does nothing.
                    if (getCurrent() < getDura())
                    {
                        if (!isShowLoadingBar)
                        {
                            pos = getCurrent();
                            debugPrint("没播完");
                            debugPrint("current=" + getCurrent());
                            SetShowLoadingBar(1);
                            isShowLoadingBar = !isShowLoadingBar;
                        }
                       
                    }
                    else
                    {
                    }
                }
                break;
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED:
                {

                }
                break;
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING:
                {
                    if (isShowLoadingBar)
                    {
                        debugPrint(string.Empty);
                        isShowLoadingBar = !isShowLoadingBar;
                        SetShowLoadingBar(0);
                    }
                }
                break;
            case MediaPlayerCtrl.MEDIAPLAYER_STATE.READY:
                {
                    if (isContinue)
                    {
                        debugPrint("continue" + pos);
                        isContinue = !isContinue;
                        scrMedia.SeekTo(pos);
                        UpdateProgress();
                    }
                }
                break;
            default:

                break;
        }

		// Only the first finger in its Began phase is forwarded, so a held finger notifies the
		// activity once.
		if (!isShowToolBar && Input.touchCount>0) {
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			    setTouch();
		}

        if (!isSpanScreen && !isgy)
        {

            foreach (Touch touch in Input.touches)
            {

                // Each touch's frame drag adds its vertical delta to pitch and its horizontal
                // delta to yaw; for example, a drag of (5, -3) adds -3 to the X angle and 5 to the
                // Y angle, and several fingers add together.
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x+touch.deltaPosition.y, transform.localEulerAngles.y+touch.deltaPosition.x, transform.localEulerAngles.z);
            }
        }

		// Retried every frame until setInfo receives a nonzero duration.
		if (scrMedia.m_strFileName != string.Empty && !issetDur) {
			setInfo ();
		}
		UpdateProgress ();
	}

	private void setScrFileName(string filename)
	{
		scrMedia.m_strFileName = filename;
	}


	private void Play(string str)
	{
		// int.Parse throws on non-numeric text, so the argument must be a plain integer.
		int temp = int.Parse (str);
		pos = temp;
		if (scrMedia.GetCurrentState () == MediaPlayerCtrl.MEDIAPLAYER_STATE.END) {
			isContinue = true;
			debugPrint ("play state is  end");
			scrMedia.SetLoad (temp);
			debugPrint ("seek to " + pos);
			// A zero position starts playback with Play instead of seeking.
			if (pos != 0) {
				scrMedia.SeekTo (pos);
			} else {
				scrMedia.Play();
			}
			UpdateProgress ();
		} else {
			isContinue = false;
			debugPrint ("play state is not end");
			scrMedia.Play ();
		}
	}

	private void Pause(string str)
	{
		scrMedia.Pause ();
	}

	private void SeekTo(string pos)
	{
		int temp = int.Parse (pos);
		scrMedia.SeekTo (temp);
	}

	private void setGycroscope(string gy)
	{
		int temp = int.Parse (gy);
		// A positive value adds a CardboardHead and sets isgy, which also stops touch rotation in
		// Update; zero or a negative value removes it.
		if (temp > 0) {
			isgy=true;
			transform.gameObject.AddComponent<CardboardHead> ();
			Cardboard.SDK.VRModeEnabled = false;
		} else {
			isgy = false;
			Destroy(transform.gameObject.GetComponent<CardboardHead>());
		}
	}

	private void SetSpanScreen(string span)
	{
		int temp = int.Parse (span);
		// A positive value gives both eye cameras depth 0, above the main camera at -1, so they
		// draw last; a nonpositive value reverses the order.
		if (temp > 0) {
			isSpanScreen = true;
			leftEye.depth = 0;
			rightEye.depth = 0;
			main.depth = -1;
			transform.gameObject.AddComponent<CardboardHead>();
			Cardboard.SDK.VRModeEnabled=false;
		} else {
			leftEye.depth = -1;
			rightEye.depth = -1;
			main.depth = 0;
			Destroy(transform.gameObject.GetComponent<CardboardHead>());
			isSpanScreen=false;
		}
	}

	private void SetShowToolBar(string show)
	{
		int temp = int.Parse (show);
		if (temp > 0) {
			isShowToolBar = true;
		} else
			isShowToolBar = false;
	}

	void setTouch()
	{
		using AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("setTouch");
	}

	void SetShowLoadingBar(int show)
	{
		using AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("SetLoadingBar",show);
	}

	void UpdateProgress()
	{
		int temp = getCurrent ();
		using AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("HandMessage",temp);
	}

	void debugPrint(string str)
	{
		using AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("debugPrint",str);
	}

	void setInfo()
	{
		int temp = getDura ();
		using AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("setInfo",temp);
		// A zero duration leaves issetDur false, so Update calls setInfo again on the next frame.
		if (temp == 0)
			issetDur = false;
		else
			issetDur = true;
	}

	int getCurrent()
	{
		return scrMedia.GetSeekPosition ();
	}

	int getDura()
	{
		return scrMedia.GetDuration ();
	}
}
