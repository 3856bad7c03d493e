using UnityEngine;

/// <summary>
/// The league board's timer object in the editor; the board calls nothing on it.
/// </summary>
public class TimerUpdate : MonoBehaviour
{
}
