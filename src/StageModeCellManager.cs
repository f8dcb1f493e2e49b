using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One stage button: shows the level, the lock state and up to starList.Count stars, and reports
/// its index when tapped.
/// </summary>
public class StageModeCellManager : MonoBehaviour
{
public GameObject cell;
public GameObject cellSelect;
public UILabel levelLabel;

public List<GameObject> starList = new List<GameObject>();

private Action<int> _onSelectCell;
private int _index;

private bool _isLock;

public int index
	{
	get { return this._index; }
	}

void Start()
{
}

/// <summary>
/// Resets the cell each time it is used again: hides the label, the highlight and every star, then
/// shows only what the lock state allows. starCount must not be more than starList.Count, or
/// starList[i] throws. A value of 0 or less shows no stars.
/// </summary>
public void initStageModeCell(int level, int index, Action<int> onSelectCell, bool isLock, int starCount)
    {
    this.levelLabel.text = level.ToString();

    this._onSelectCell = onSelectCell;
    this._index = index;

    this._isLock = isLock;

    this.levelLabel.enabled = false;

    this.cellSelect.SetActive(false);

    for(int i=0;i<starList.Count;i++)
		{
		starList[i].SetActive(false);
		}

    // A locked cell shows no level and no stars, whatever starCount is.
    if(isLock)
		{
		this.cell.GetComponent<UISprite>().spriteName = "ui_stage_lock_button";
		}
    else
		{
		this.cell.GetComponent<UISprite>().spriteName = "ui_stage_button";
		this.levelLabel.enabled = true;
		
		for(int i=0;i<starCount;i++)
			{
			starList[i].SetActive(true);
			}
		}
    }

/// <summary>
/// Taps on a locked cell are ignored, so the callback only ever gets unlocked indices. It throws if
/// initStageModeCell was never called.
/// </summary>
public void onSelectCell()
    {
    if(this._isLock)
		{
		return;
		}
		
    this._onSelectCell(this._index);
    }

public void selectCell(bool isSelect)
    {
    this.cellSelect.SetActive(isSelect);
    }

}
