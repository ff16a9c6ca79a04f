/*
 * Edits the stored player name shown on a TextMesh: it loads it uppercased, appends or deletes one
 * character at a time within _maxCaracteres, and saves to PlayerPrefs after every edit.
 */
using UnityEngine;

public class PlayerName : MonoBehaviour {

	public TextMesh _text;
	public int _maxCaracteres;

	void Start ()
	{
		_text = GetComponent<TextMesh>();
		_text.text = PlayerPrefs.GetString("PlayerName").ToUpper();
	}

	void UpdateName ()
	{
		PlayerPrefs.SetString("PlayerName", _text.text);
	}

	public void Agrega (string s)
	{
		if (_text.text.Length < _maxCaracteres)
			_text.text = _text.text + s;

		UpdateName();
	}

	public void Borra ()
	{
		if (_text.text.Length > 0)
			_text.text = _text.text.Substring(0, _text.text.Length - 1);

		UpdateName();
	}
}
