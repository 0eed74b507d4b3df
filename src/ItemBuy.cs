/*
 * Unity component holding references to an image and a button, with no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Facebook.Unity;

public class ItemBuy : MonoBehaviour {

	public Image myImage;
	public Button btnBuy;


}
