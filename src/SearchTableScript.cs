/*
 * Reads a table id typed by the user and hands it to the callback registered through
 * SetOnSearchCallback.
 */
using AssemblyCSharp;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SearchTableScript : MonoBehaviour
{
	public InputField inputFieldTableId;

	private Action<int> _callback;

	void Start()
	{
		inputFieldTableId.placeholder.GetComponent<Text>().text = LanguageHelper.GetText(LanguageHelper.ENTER_TABLE_ID, "Enter table ID...");
	}

	public void SetOnSearchCallback(Action<int> callback)
	{
		_callback = callback;
	}

	public void OnButtonFindClicked()
	{
		if (inputFieldTableId != null && !string.IsNullOrEmpty(inputFieldTableId.text))
		{
			int tableId;

			// Text that is not a valid int, or a missing callback, leaves the field untouched. On
			// success the field is cleared before the callback runs.
			if (int.TryParse(inputFieldTableId.text, out tableId) && _callback != null)
			{
				inputFieldTableId.text = string.Empty;
				_callback(tableId);
			}
		}
	}
}
