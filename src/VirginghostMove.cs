/*
 * Drives the event mode ghost sprite. Each move alternates between the left and right walk clips,
 * and a turn also flips the sprite horizontally. Animation frame events play sounds: event 1 plays
 * the attached clip and event 2 starts the fall. virginghostCatch sets Failed and isCatch, plays
 * the drop clip, and runs a coroutine. That coroutine lowers the sprite after event 2 and shows
 * the revive popup after two seconds. Once Failed is set, turn and up requests are ignored.
 */
using UnityEngine;
using System.Collections;

public class VirginghostMove : MonoBehaviour
{
    public tk2dSpriteAnimator anim;

    private Transform _playerTransform;
    bool bDrop = false;
    public AudioClip DropSound;
    public AudioClip ClearSound;

    private bool _isLeftWalking;

    // Use this for initialization
    void Awake()
    {
        anim = GetComponent<tk2dSpriteAnimator>();
        // Frame events from every clip of this animator go to AniEventTrigger.
        anim.AnimationEventTriggered = AniEventTrigger;
        _playerTransform = this.transform;
    }

    /// <summary>
    /// Resets walk direction, drop state and sorting order before a run. The first move after this
    /// plays the right walk clip.
    /// </summary>
    public void initVirginghost()
    {
        _isLeftWalking = false;
        bDrop = false;
        GetComponent<tk2dSprite>().SortingOrder = 5;
        anim.Play("virginghost_idle");        
    }

    void AniEventTrigger(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameIndex)
    {
        // eventInt 1 plays the AudioSource's own clip, and eventInt 2 starts the fall with
        // DropSound. Both only play when sound is on.
        if (clip.frames[frameIndex].eventInt == 1)
        {
            if (Singleton<GameData>.Instance.Sound)
            {
                this.GetComponent<AudioSource>().Play();
            }
        }
        else if (clip.frames[frameIndex].eventInt == 2)
        {
            bDrop = true;
            if (Singleton<GameData>.Instance.Sound)
            {
                GetComponent<AudioSource>().PlayOneShot(DropSound);
            }
        }
    }    

    /// <summary>
    /// Moves down 30 units per second, but only after drop event 2 has fired.
    /// </summary>
    void dropAction()
    {
        if (bDrop)
        {
            _playerTransform.Translate(new Vector3(0, -30 * Time.deltaTime, 0));
        }
    }

    /// <summary>
    /// Calls dropAction on each fixed step. Once WaitTime has passed, it shows the revive popup and
    /// ends.
    /// </summary>
    IEnumerator virginghostDropAni(float WaitTime)
    {
        float fTime = 0f;

        while (true)
        {
            if (fTime >= WaitTime)
            {
                Singleton<GameData>.Instance.showRevivePopup();                
                fTime = 0f;
                break;
            }
            dropAction();
            fTime += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
    }

    public void virginghostCatch()
    {
        Singleton<GameData>.Instance.Failed = true;
        Singleton<GameData>.Instance.virginghostInfo.isCatch = true;
        // Sorting order goes from 5 to 7, so the falling sprite draws above the layers it was
        // drawn among.
        GetComponent<tk2dSprite>().SortingOrder = 7;        
        anim.Play("virginghost_eventmode_drop");
        StartCoroutine(virginghostDropAni(2.0f));
    }

    public void virginghostTurn(bool isTurn)
    {
        if (Singleton<GameData>.Instance.Failed == true)
        {
            return;
        }

        if (isTurn == true)
        {
            // Negates the x scale and resets y and z to 1, then takes a walk step.
            _playerTransform.localScale = new Vector3(_playerTransform.localScale.x * -1, 1, 1);
            virginghostMove();
        }
    }

    public void virginghostUp(bool isTurn)
    {
        if (Singleton<GameData>.Instance.Failed == true)
        {
            return;
        }

        // Without a turn, it only takes a walk step.
        if (isTurn == false)
        {
            virginghostMove();
        }
    }

    public void updateVirginghostPosition(Vector3 updatePosition)
    {
        _playerTransform.position = updatePosition;
    }

    public void virginghostMove()
    {
        if (_isLeftWalking == true)
        {
            _isLeftWalking = false;
            anim.Play("virginghost_left");
        }
        else
        {
            _isLeftWalking = true;
            anim.Play("virginghost_right");
        }
    }
}
