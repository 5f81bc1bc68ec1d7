/*
 * Opens the mail app through a mailto link to the support address.
 */
using UnityEngine;

public class SendMailButton {
	public const string SUPPORT_MAIL = "support@games.example";

	public static void ClickHandler() {
		Application.OpenURL("mailto:" + SUPPORT_MAIL);
	}
}
