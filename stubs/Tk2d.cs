// Stand-in for 2D Toolkit (the sprite asset): a sprite that keeps its sprite name and sorting
// order, and an animator that plays clips supplied by the scene (clips, below) at their fps and
// raises AnimationEventTriggered on each frame that carries an event. The frame shown is set on the
// object's tk2dSprite as "<clip>_<frame>".
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int SortingOrder;

	// Stand-in only: the name last set, in place of the sprite collection.
	public string spriteName { get; private set; }

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public bool triggerEvent;
	public int eventInt;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	// Stand-in only: the clips the scene gives this animator, in place of the animation library.
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// (animator, clip, frame index)
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	private tk2dSpriteAnimationClip _clip;
	private float _clipTime;
	private int _lastFrame;

	// Starts the named clip from its first frame.
	public void Play(string name)
	{
		_clip = Array.Find(clips, c => c.name == name);
		if (_clip == null)
		{
			Debug.Log("tk2dSpriteAnimator: no clip named " + name);
			return;
		}
		_clipTime = 0f;
		_lastFrame = -1;
		_show(0);
	}

	private void _show(int frame)
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite != null)
		{
			sprite.SetSprite(_clip.name + "_" + frame);
		}
	}

	void Update()
	{
		if (_clip == null || _clip.frames.Length == 0)
		{
			return;
		}
		var clip = _clip;
		int count = clip.frames.Length;
		int frame = (int)(_clipTime * clip.fps + 1e-4f);
		_clipTime += Time.deltaTime;
		bool ends = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && frame >= count - 1;
		if (ends)
		{
			frame = count - 1;
		}
		for (int i = _lastFrame + 1; i <= frame && _clip == clip; i++)
		{
			if (clip.frames[i % count].triggerEvent && AnimationEventTriggered != null)
			{
				AnimationEventTriggered(this, clip, i % count);
			}
		}
		if (_clip != clip)
		{
			return;
		}
		if (frame != _lastFrame)
		{
			_show(frame % count);
		}
		_lastFrame = frame;
		if (ends)
		{
			_clip = null;
		}
	}
}
