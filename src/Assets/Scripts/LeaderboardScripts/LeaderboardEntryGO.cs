/*
 * Holds the text meshes that display one leaderboard row: rank, name and score.
 */
using UnityEngine;

public class LeaderboardEntryGO : MonoBehaviour
{
    public TextMesh _rank;
    public TextMesh _name;
    public TextMesh _score;
}
