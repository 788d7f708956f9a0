/*
 * Shows a rate-the-game popup that scales in from off screen, walks the player through a short
 * yes/no flow and then closes itself. Start places the popup and calls StartLoadPop. Every panel
 * button goes through triggerMenuBehaviorOther with an index, and tipPanel records which panel is
 * showing, so each button acts only in the state it belongs to. Closing saves the rating flags
 * through SaveLoadManager, tweens the popup away and destroys its canvas. On the feedback path,
 * the typed text is also mailed over SMTP in the background.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System.Net.Security;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;


public class PopRateManager : MonoBehaviour {

	/// <summary>
	/// Index 0 is the opening question, 1 is the panel shown after a yes, and 2 is the feedback
	/// panel shown after a no; triggerMenuBehaviorOther switches which one is active.
	/// </summary>
	public Image[] panelAll;
	public Text textSubmit;


	/// <summary>
	/// These are static, so they hold the popup of whichever instance ran Start last; the tween
	/// completion handlers read them after the tween ends.
	/// </summary>
	private static Transform pop;
	private static  Canvas popCanvas;
	private static  AbstractGoTween _tweenScale;

	/// <summary>
	/// 0 while the question shows, 1 after a yes, 2 after a no; only cases 1 and 2 set it, and it
	/// never goes back to 0.
	/// </summary>
	private int tipPanel;

	public static string mailHost = "smtp.gmail.com"; //serverul de mail (o setare, ca si portul de mai jos)
	public static int mailPort = 587;

	void Start () {

		pop = transform;

		popCanvas = transform.parent.GetComponent<Canvas>();
		popCanvas.renderMode = RenderMode.ScreenSpaceCamera;
		popCanvas.worldCamera = Camera.main;

		// The popup starts small and 20 units left of the camera, so the opening tween both grows
		// it and slides it into view.
		transform.localScale = new Vector3 (0.1f, 0.1f, 0);

		pop.position = new Vector3 (VarManager.positionCamera.x - 20f, pop.position.y, 0) ;

		tipPanel = 0;

		StartLoadPop ();


	}

	private void StartLoadPop()
	{

		// Blocks the buttons of the screen underneath and marks another popup as open, until
		// ClosePop clears both.
		EnableDisableManager.disableButtons3 ();
		VarManager.bolPopOther = true;
		popCanvas.enabled = true;
	

	    // Over 0.5 s the popup grows from 0.1 to 0.8 and moves to the camera's x and y with an
	    // overshooting ease.
	    _tweenScale = Go.to (pop, 0.5f, new GoTweenConfig ().scale (0.8f).position (new Vector3(VarManager.positionCamera.x, VarManager.positionCamera.y, 0)).setEaseType (GoEaseType.BackOut)); 

		_tweenScale.setOnCompleteHandler((c) => 
		{

            VarManager.bolAnimObj = true;

            UnityEngine.Analytics.Analytics.CustomEvent("pop_ratescreen_open");
            // Each analytics call is wrapped so that a failure there cannot stop the popup logic.
            try
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_ratescreen_open");

            }
            catch
            {

            }

        }); 

	}

	public void triggerMenuBehaviorOther (int i)
	{
		Debug.Log ("ce but apasa:   " + i + "     tippanel    " + tipPanel);

		switch(i)
		{

		case 0:
			{
				if (tipPanel == 2) {
					//nu raspunde dupa ce a dat la feedback - nu apare nicidata
					VarManager.bolRate = false;
				}
				else {
					// Closing from the question or the yes panel only resets intrariRate to 0 and
					// leaves bolRate set.
					VarManager.intrariRate = 0;
				}

				// The flag change is saved before the popup is torn down.
				SaveLoadManager.Save ();

				ClosePop ();

				UnityEngine.Analytics.Analytics.CustomEvent("pop_ratescreen_close");
                try
                {
                    Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_ratescreen_close");

                }
                catch
                {

                }
            }

			break;
		
		case 1:
			{
			
				// Yes and no act only from the opening question, so taps after the panel has
				// switched do nothing.
				if (tipPanel == 0) {
					panelAll [0].gameObject.SetActive (false);
					panelAll [1].gameObject.SetActive (true);

					tipPanel = 1;

                    UnityEngine.Analytics.Analytics.CustomEvent("pop_ratescreen_yeslike");
                    try
                    {
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_ratescreen_yeslike");

                    }
                    catch
                    {

                    }
                }

			}

			break;
		
		case 2:	
			{

				if (tipPanel == 0) {
					panelAll [0].gameObject.SetActive (false);
					panelAll [2].gameObject.SetActive (true);

					tipPanel = 2;

                    UnityEngine.Analytics.Analytics.CustomEvent("pop_ratescreen_nolike");
                    try
                    {
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_ratescreen_nolike");

                    }
                    catch
                    {

                    }
                }

			}

			break;

		case 3:
			{

				// Rate now works only on the yes panel; it opens the store page, clears bolRate
				// and saves.
				if (tipPanel == 1) {

					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.quasania.cookingurbanfood");
					VarManager.bolRate = false;
					SaveLoadManager.Save ();
					Debug.Log ("Da click pe buton Rate???");

					ClosePop();

                    UnityEngine.Analytics.Analytics.CustomEvent("pop_ratescreen_ratenow");
                    try
                    {
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_ratescreen_ratenow");

                    }
                    catch
                    {

                    }
                }


			}

			break;


		 case 4:
			{

				// Sending feedback works only on the no panel; the close tween starts before the
				// mail is sent, so the popup does not wait on the network.
				if (tipPanel == 2) {
					VarManager.bolRate = false;
					SaveLoadManager.Save ();
					ClosePop ();

                    UnityEngine.Analytics.Analytics.CustomEvent("pop_ratescreen_feedbacksent");
                    try
                    {
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("pop_ratescreen_feedbacksent");

                    }
                    catch
                    {

                    }

                    SendMail ();
				}
			}

			break;
		}
	}

	private void SendMail()
	{

		// The body is the text the player typed into textSubmit.
		MailMessage mail = new MailMessage ();

		mail.From = new MailAddress ("feedback@mail.example");
		mail.To.Add ("feedback@mail.example");
		mail.Subject = "Feedback Cooking Urban Food";
		mail.Body = textSubmit.text;

		// Host and port come from the static mailHost and mailPort, so other code can change them
		// before a send; SSL is on for the connection.
		SmtpClient smtpServer = new SmtpClient (mailHost);
		smtpServer.DeliveryMethod = SmtpDeliveryMethod.Network;
		smtpServer.Host = mailHost;
		smtpServer.Port = mailPort;
		smtpServer.Credentials = new System.Net.NetworkCredential ("feedback@mail.example", System.Environment.GetEnvironmentVariable ("FEEDBACK_MAIL_PASSWORD")); //parola: o setare a gazdei, nu in cod
		smtpServer.EnableSsl = true;


		// The callback is set process-wide through ServicePointManager and accepts a server
		// certificate only when no policy errors were reported.
		ServicePointManager.ServerCertificateValidationCallback = delegate(System.Object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == SslPolicyErrors.None;
		};
		
		//trimitere in fundal: pop-ul nu asteapta serverul, o eroare se scrie in log
		smtpServer.SendMailAsync (mail).ContinueWith (t => {
			// The continuation runs whether the send succeeded or faulted, so the message and the
			// client are disposed in both cases.
			Debug.Log (t.IsFaulted ? "feedback not sent: " + t.Exception.GetBaseException ().Message : "success");
			mail.Dispose ();
			smtpServer.Dispose ();
		});

	}


	private void ClosePop()
	{

		// Restores the buttons blocked in StartLoadPop, then shrinks the popup back to 0.1 over
		// 0.5 s.
		EnableDisableManager.enableButtons2 ();
		_tweenScale = Go.to (pop, 0.5f, new GoTweenConfig ().scale (0.1f).setEaseType (GoEaseType.BackIn)); 

		_tweenScale.setOnCompleteHandler((c) => 
		{
			// After the shrink, the popup is parked off screen again, the shared flags are cleared
			// and the whole canvas object is destroyed, which removes this component too.
			pop.position = new Vector3 (VarManager.positionCamera.x - 20f, pop.position.y, 0) ;

			VarManager.bolPopOther = false;
			VarManager.bolAnimObj = false;

			Destroy(popCanvas.transform.gameObject);

		}); 

	}


}
