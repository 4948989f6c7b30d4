/*
 * Shows one area as a button: SetId stores the area and writes its id and completed/total mission
 * counts through TextManager. IsLock and IsSelected show or hide the lock object and highlight
 * image, and Click passes the id to Page.
 */
using UnityEngine;
using UnityEngine.UI;

public class AreaSelectButton : MonoBehaviour
{
	/// <summary>
	/// Reads through Area, so SetId must run before Id is used.
	/// </summary>
	public int Id
	{	get	{	return Area.Id;	}	}
	public AreaData Area{get;private set;}

	public Image SelectedImage;

	public UnityEngine.UI.Text IdText;
	public UnityEngine.UI.Text InfoText;

	public GameObject Lock;
	private bool _IsLock;
	public bool IsLock
	{
		get	{return	_IsLock;	}
		set
		{
			_IsLock = value;
			Lock.SetActive (_IsLock);
			
		}
	}

	public void SetId( AreaData area ,int completed , int totalMission){
		Area = area;
		IdText.text = string.Format ("{0}",TextManager.GetText(Id));
		InfoText.text = string.Format ("{0}/{1}", TextManager.GetText (completed), TextManager.GetText (totalMission));
	}

	public AreaSelectPage Page{get;set;}

	private bool _IsSelected;
	public bool IsSelected{
		get{ return _IsSelected; }
		set{ 
			_IsSelected = value;
			SelectedImage.enabled = _IsSelected;
		}
	}

	public void Click()
	{
		// Page is not set here and must be assigned before any click.
		Page.Select (Id);
	}
}
