/*
 * Exposes a level icon's image, button and finish-mark image through lazy getters that fetch each
 * component once and cache it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityToolbag.UI;

public class SurgerySelectInfoScript : UnityToolbag.CacheBehaviour
{
	[System.NonSerialized]
	[HideInInspector]
	private ExtendImage _image;
	[System.NonSerialized]
	[HideInInspector]
	private Button _button;
	[System.NonSerialized]
	[HideInInspector]
	private ExtendImage _okImage;
	
	public ExtendImage Image
	{
		get
		{
			// Unity's bool conversion is false for an unassigned or destroyed component, so the
			// getter fetches it again in that case.
			if(_image)
				return _image;
			
			_image = GetComponent<ExtendImage>();
			return _image;
		}
	}
	
	public Button Button
	{
		get
		{
			if(_button)
				return _button;
			
			_button = GetComponent<Button>();
			return _button;
		}
	}
	
	public ExtendImage OkImage
	{
		get
		{
			if(_okImage == null)
			{
				//Because they ark disabled originally，so we need to set them actived

				GameObject go = transform.GetChild(0).gameObject;
				// The child's previous active state is restored after the lookup, so reading
				// OkImage does not change what is shown.
				bool active = go.activeSelf;
				go.SetActive(true);
				_okImage = go.GetComponent<ExtendImage>();
				go.SetActive(active);
			}
			return _okImage;
		}
	}
}
