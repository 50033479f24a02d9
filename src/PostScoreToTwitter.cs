/*
 * Posts the score bitmap as a PNG with the message text to Twitter or Facebook, as chosen by
 * SocialNetwork, when the button is clicked. For Twitter the image is first written to score.png
 * in the temporary cache and posted through TwitterCombo, after the login dialog if needed. For
 * Facebook the PNG bytes go straight into a form sent to me/photos. After a successful Facebook
 * login, LoginCallback calls OnClick again, which re-encodes the image and posts.
 */
using Facebook;
using Prime31;
using System.IO;
using UnityEngine;

public class PostScoreToTwitter : MonoBehaviour {

    public enum CurrentSocialNetworkPost {

        Twitter,
        Facebook
    }

    tk2dUIItem _tk2dUIItem;
    public BitmapDrawScore Bitmap;
    public tk2dTextMesh Text;
    string _URL;
    public CurrentSocialNetworkPost SocialNetwork;

    void Start () {
    
        _tk2dUIItem = GetComponent<tk2dUIItem>();
        _tk2dUIItem.OnClick += OnClick;

        _URL = Application.temporaryCachePath + "/score.png";
    }

    void TwitterLoginCallback(string s) {

        // Unsubscribes before posting so that a later login does not post again.
        TwitterManager.loginSucceededEvent -= TwitterLoginCallback;
        TwitterCombo.postStatusUpdate(this.Text.text, _URL);
    }

    void OnClick() {

        var bytes = this.Bitmap.Out.EncodeToPNG();

        if(this.SocialNetwork == CurrentSocialNetworkPost.Twitter) {

            File.WriteAllBytes(_URL, bytes);

            if(!Prime31.TwitterCombo.isLoggedIn()) {

                TwitterManager.loginSucceededEvent += TwitterLoginCallback;
                TwitterCombo.showLoginDialog();

            } else {

                TwitterCombo.postStatusUpdate(this.Text.text, _URL);
            }

        } else if(SocialNetwork == CurrentSocialNetworkPost.Facebook) {

            if(!FB.IsLoggedIn) {

                FB.Login("email,publish_actions", LoginCallback);

            } else {

                var form = new WWWForm();
                form.AddBinaryData("image", bytes, "score.png");
                form.AddField("message", this.Text.text);
                FB.API("me/photos", HttpMethod.POST, null, form);
            }
        }
    }

    void LoginCallback(FBResult result) {

        if(result.Error != null) {

            Debug.LogError("Error Response:\n" + result.Error);

        } else if(!FB.IsLoggedIn) {

            Debug.LogError("Login cancelled by Player");

        } else {

            this.OnClick();
        }
    }
}
