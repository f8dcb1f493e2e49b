using UnityEngine;

/// <summary>
/// Cloud save popup kinds.
/// </summary>
public class SavePopupManager : MonoBehaviour
{
	public enum SAVE_POPUP_TYPE {
		SAVE,
	}
}
