/*
 * Sets up a four-frame button animation at 0.1 seconds per frame and plays it on start. After that
 * it replays the animation each time the summed frame time reaches 3.5 seconds, and then resets
 * the timer.
 */
using UnityEngine;

public class EventButtonManager : MonoBehaviour
{
    float _nowTime = 0f;

    private string _aniName = "ui_event_button_";

    // Use this for initialization
    void Start()
    {
        GetComponent<AnimationManager>().setAnimation(AnimationManager.SPRITE_TYPE.NGUI, _aniName, 4, 0.1f, true);
        _playAnimation();
    }

    private void _playAnimation()
    {
        GetComponent<AnimationManager>().playAnimation(_aniName, true, null);
    }

    // Update is called once per frame
    void Update()
    {
        if (_nowTime >= 3.5f)
		{
			_playAnimation();
			_nowTime = 0f;
		}

		_nowTime += Time.deltaTime;
    }
}
