// Stand-in for the native dialog plugin: the dialog is logged, and the host gives the user's
// answer to its callback with one call of Answer.
using System;
using UnityEngine;

public class DialogManager
{
	public static DialogManager Instance = new DialogManager();

	Action<bool> callback;

	public void SetLabel(string decide, string cancel, string close) { Debug.Log("Dialog labels: " + decide + " / " + cancel + " / " + close); }

	public void ShowSelectDialog(string title, string message, Action<bool> callback)
	{
		Debug.Log("Dialog: " + title + " - " + message);
		this.callback = callback;
	}

	/// <summary>The user's answer to the open dialog (the host's call).</summary>
	public void Answer(bool yes)
	{
		Action<bool> answer = callback;
		callback = null;
		if (answer != null) answer(yes);
	}
}
