/*
 * Plays frame-by-frame sprite animations on its own GameObject by switching the sprite name of a
 * tk2dSprite or an NGUI UISprite. setAnimation registers named frame lists and timings, and the
 * play methods pick one and start a countdown. Update decreases the countdown each frame, and
 * _runAnimation picks the frame from the time left, setting the sprite only when the frame
 * changes. A one-shot play ends with an optional callback and a loop restarts the countdown. The
 * sprite type from the last setAnimation call applies to every animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// - NGUI에서 UISprite의 spriteName에 frame 이미지 이름을 쓰는 방식으로 가야함.
///   => UISprite이면 NGUI로 작동하고, tk2dSprite이면 tookit으로 작동하게.
/// </summary>
public class AnimationManager : MonoBehaviour {

	/// <summary>
	/// Per-animation data. aniTime is the seconds per frame, maxAniTime is aniTime times the frame
	/// count, and nowAniName is the last frame this animation set.
	/// </summary>
	public class AnimationInfo {
		float _aniTime;
		float _maxAniTime;
		string _nowAniName;
		List<string> _aniList = new List<string> ();
		public List<string> aniList { get { return _aniList; } set { _aniList = value; } }
		public float aniTime { set { _aniTime = value; } get { return _aniTime; } }
		public float maxAniTime { set { _maxAniTime = value; } get { return _maxAniTime; } }
		public string nowAniName { set { _nowAniName = value; } get { return _nowAniName; } }
	}

	Dictionary<string, AnimationInfo> _aniDic = new Dictionary<string, AnimationInfo> ();

	Action _completeAnimation;

	/// <summary>
	/// Seconds left in the current play, counting down from maxAniTime to zero.
	/// </summary>
	float _nowAniTime;
	bool _isPlayAnimation;
	bool _isPlayLoop;
	string _currentAnimationName;

	public enum SPRITE_TYPE {
		TK2D,
		NGUI
	}

	SPRITE_TYPE _spriteType;


	// Use this for initialization
	void Start () {
	}
	
	public bool existAnimationName(string aniName) {
		if (_aniDic.ContainsKey (aniName)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 애니메이션 기본 설정.
	/// </summary>
	/// <param name="aniName">animation의 이름을 붙일 prefix</param>
	/// <param name="frameCount">frame 개수</param>
	/// <param name="speed">animation speed</param>
	public void setAnimation(SPRITE_TYPE spriteType, string aniName, int frameCount, float speed, bool isAddStartFrame = true) {

		_spriteType = spriteType;

		if (!_aniDic.ContainsKey (aniName)) {
			_aniDic[aniName] = new AnimationInfo ();
		}

		_isPlayLoop = false;
		_nowAniTime = 0;
		_isPlayAnimation = false;

		if (isAddStartFrame) {
			_aniDic[aniName].aniList.Add (aniName + "1");
		}

		// Frames are stored last to first because playback reads the list from the end. For
		// example, "run" with frameCount 3 and the start frame on gives run1, run3, run2, run1. At
		// speed 0.1 that makes maxAniTime 0.4, and playback shows run1, run2, run3, then run1
		// again. Calling again with the same name appends to the existing list.
		for (int i=0; i < frameCount; ++i) {
			_aniDic[aniName].aniList.Add (aniName + (frameCount - i));
		}

		_aniDic[aniName].aniTime = speed;
		_aniDic[aniName].maxAniTime = _aniDic [aniName].aniList.Count * speed;
	}

	void Update () {
		if (_isPlayAnimation) {
			_nowAniTime -= Time.deltaTime;

			if (_nowAniTime <= 0) {
				_nowAniTime = 0;
				if (_isPlayLoop) {
					_nowAniTime = _aniDic [_currentAnimationName].maxAniTime;
				}
				else {
					_isPlayAnimation = false;
					if (_completeAnimation != null) {
						// The callback is cleared before it runs so it fires at most once per play, and
						// a play that it starts keeps its own callback.
						Action completeAnimation = _completeAnimation;
						_completeAnimation = null;
						completeAnimation ();
					}
				}
			}
			else {
				_runAnimation ();
			}
		}
	}

	void _runAnimation() {
		// Picks the highest index whose start time, i times aniTime, is at or below the time left.
		// With 0.25 left and aniTime 0.1, index 2 is shown.
		for (int i=_aniDic [_currentAnimationName].aniList.Count - 1; i >= 0 ; --i) {
			if (_nowAniTime >= i * _aniDic [_currentAnimationName].aniTime) {
				string aniName = _aniDic [_currentAnimationName].aniList [i];
				// nowAniName is stored per animation, so this check compares only with the last
				// frame this animation set.
				if (_aniDic [_currentAnimationName].nowAniName != aniName) {
					_setSprite (aniName);
					_aniDic [_currentAnimationName].nowAniName = aniName;
				}

				break;
			}
		}
	}

	void _setSprite(string aniName) {
		if (_spriteType == SPRITE_TYPE.TK2D) {
			GetComponent<tk2dSprite> ().SetSprite (aniName);
		}
		else {
			GetComponent<UISprite> ().spriteName = aniName;
		}
	}

	public void updateAnimationSpeed(string aniName, float speed) {
		if (_aniDic.ContainsKey (aniName)) {
			_aniDic [aniName].aniTime = speed;
			_aniDic [aniName].maxAniTime = _aniDic [aniName].aniList.Count * speed;
		}
	}

	/// <summary>
	/// 에니메이션 한번만 실행됨.
	/// </summary>
	/// <param name="aniName">Animation name.</param>
	public void playAnimation(string aniName, bool isFirstFrame = false, Action completeAnimation = null) {
		_isPlayLoop = false;

		_completeAnimation = completeAnimation;

		if (isFirstFrame) {
			// The list's last entry is the first frame played, so this shows it at once rather
			// than on the next Update.
			_setSprite (_aniDic [aniName].aniList [_aniDic [aniName].aniList.Count-1]);
		}

		_playAnimation (aniName);
	}

	public void playAnimationStartDelay(string aniName, float startDelay) {

		_isPlayLoop = false;
		_completeAnimation = null;

		// The sprite is hidden during the delay and shown again by the coroutine just before
		// playback starts.
		if (_spriteType == SPRITE_TYPE.NGUI) {
			GetComponent<UISprite> ().enabled = false;
		}
		else {
			if (_spriteType == SPRITE_TYPE.TK2D) {
				GetComponent<tk2dSprite> ().enabled = false;
			}		
		}

		StartCoroutine (playStartDelay(startDelay, aniName));
	}

	IEnumerator playStartDelay(float delayTime, string aniName) {
		yield return new WaitForSeconds (delayTime);

		if (_spriteType == SPRITE_TYPE.NGUI) {
			GetComponent<UISprite> ().enabled = true;
		}
		else {
			if (_spriteType == SPRITE_TYPE.TK2D) {
				GetComponent<tk2dSprite> ().enabled = true;
			}		
		}

		_playAnimation (aniName);
	}

	public void setFrame(string aniName, int frameIndex) {
		_setSprite (_aniDic [aniName].aniList [frameIndex]);
	}

	void _playAnimation(string aniName) {
		_currentAnimationName = aniName;
		// An unregistered name throws KeyNotFoundException here.
		_nowAniTime = _aniDic [_currentAnimationName].maxAniTime;
		_isPlayAnimation = true;
	}


	public void playAnimationLoop(string aniName) {
		_isPlayLoop = true;
		_playAnimation (aniName);
	}

	/// <summary>
	/// Holds the current frame and does not call the completion callback.
	/// </summary>
	public void stopAnimation() {
		_isPlayAnimation = false;
	}
}
