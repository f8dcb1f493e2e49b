/*
 * Hides its own game object once about two seconds of frame time have passed, and showBonusBg
 * restarts that count from zero.
 */
using UnityEngine;

public class BonusBgManager : MonoBehaviour
{
    private float _nowTime = 0f;

    // Update is called once per frame
    void Update()
    {
        if (_nowTime >= 2f)
        {
            _hideBonusBg();
        }

        _nowTime += Time.deltaTime;
    }

    public void showBonusBg()
    {
        _nowTime = 0f;
    }

    public void _hideBonusBg()
    {
        _nowTime = 0f;
        this.gameObject.SetActive(false);
    }
}
