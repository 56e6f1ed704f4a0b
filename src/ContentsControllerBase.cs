/*
 * Base for a screen controller: SetShow switches the Contents object only when its active state
 * differs from the request, while SetReady activates it unconditionally.
 */
using UnityEngine;

public class ContentsControllerBase : MonoBehaviour
{
	public GameObject Contents;
	public ContentsManager.MainContentsType ContentsType;

	public virtual void SetShow(bool isShown)
	{
		if (isShown)
		{
			if (Contents.activeSelf == false)
			{
				Contents.SetActive(true);
			}
		}
		else
		{
			if (Contents.activeSelf)
			{
				Contents.SetActive(false);
			}
		}
	}
	public virtual void SetReady()
	{
		Contents.SetActive(true);
	}
}
