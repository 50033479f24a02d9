/*
 * Opens the mail client with a support message filled in: a subject about missing coins and a body
 * carrying the player's FTID.
 */
using UnityEngine;

public class ContactUsButton : MonoBehaviour
{
	void Start ()
    {
        GetComponent<tk2dUIItem>().OnClick += OnClick;
    }

    void OnClick()
    {
        string email = "support@studio.example";
        string subject = "RE: Missing Coins";
        string body = "My FTID is " + GlobalGameObject.GGO<FTIDManager>.Instance.FTID;

        // Subject and body are percent-escaped so that spaces and symbols survive in the mailto
        // query. For example, a space becomes %20.
        string query = string.Format("subject={0}&body={1}", System.Uri.EscapeDataString(subject), System.Uri.EscapeDataString(body));
        string mailto = string.Format("mailto:{0}?{1}", email, query);

        Debug.Log(mailto);

        Application.OpenURL(mailto);
    }
}
