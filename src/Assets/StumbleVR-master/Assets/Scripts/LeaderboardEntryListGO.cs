/*
 * Lays out leaderboard rows as children of this object. Each AgregarEntry call clones the row
 * template one step above the rows already present, fills in its rank, name and score texts, and
 * can store the local player's rank in PlayerPrefs. DeleteAll destroys every child row.
 */
using UnityEngine;

public class LeaderboardEntryListGO : MonoBehaviour {

    public LeaderboardEntryGO _LeaderboardEntryGO;
    public float _yOffset = 1.0f;
    public string _rankPlayerPref = string.Empty;

	public void AgregarEntry(int rank, string name, float score, string oculusID)
    {
        // The height is the current child count times _yOffset, taken before the new row is
        // parented below. With _yOffset 1, a fourth row (three children already) sits 3 units
        // above this object.
        LeaderboardEntryGO newObj
            = Instantiate(_LeaderboardEntryGO,
            transform.position
            + Vector3.up * _yOffset * transform.childCount,
            transform.rotation);
        newObj._rank.text = rank + "";
        // Names longer than 12 characters show only their first 12, in uppercase, followed by a
        // dotted suffix.
        if (name.Length > 12)
            newObj._name.text = name.ToUpper().Substring(0, 12)+" · · ·";
        else
            newObj._name.text = name.ToUpper();
        // The "#,#" format groups thousands, so 1234.5 shows as "1,235", while a score of 0 gives
        // an empty text.
        newObj._score.text = score.ToString("#,#");

        // ponemos como padre el leaderboardlist
        newObj.transform.parent = this.transform;

        // The rank is saved only when a key name has been set for _rankPlayerPref and this row's
        // user id equals the stored "UserID".
        if (_rankPlayerPref != string.Empty && PlayerPrefs.GetString("UserID") == oculusID)
        {
            PlayerPrefs.SetInt(_rankPlayerPref, rank);
        }
    }

    public void DeleteAll()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
