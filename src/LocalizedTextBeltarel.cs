/*
 * Sets the TextMesh to the LanguageManager text stored under the given key.
 */
using UnityEngine;
using SmartLocalization;

public class LocalizedTextBeltarel : MonoBehaviour {

	public TextMesh _textMesh;

	public void ActualizaTexto (string id)
	{
		_textMesh.text = LanguageManager.Instance.GetTextValue (id);
	}
}
