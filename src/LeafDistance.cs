/*
 * Shows the current run distance on a tk2d text mesh and rebuilds the string only when the integer
 * distance from OnRunUpdate changes. The text is cleared at run start and run end.
 */
using UnityEngine;
using System.Reflection;
using System.Text;
using StringLeakTest;

public class LeafDistance : MonoBehaviour
{
    public Game GameInstance;
    public tk2dTextMesh Text;
    private int _CurrentDistance;
    private StringBuilder _SB;
    private string _Score { get { return _SB.ToString(); } }
    // Use this for initialization
    void Start ()
    {
        // A fixed capacity of 16; _Score reads the builder's text.
        _SB = new StringBuilder(16, 16);
        // Capacity and maximum capacity are both 16 characters, so the builder's text cannot grow
        // past that.
        _SB.Append('\0', 16);

        GameInstance.StartRun += StartRun;
        GameInstance.EndRun += EndRun;
        GameInstance.OnRunUpdate += OnRunUpdate;
    }

    private void OnRunUpdate(Game.RunData data)
    {
        if (data.Distance != _CurrentDistance)
        {
            // Update distance.
            _CurrentDistance = data.Distance;

            // The builder is padded to 16 null characters and emptied again before the distance
            // and the M suffix are written. Concat comes from the StringLeakTest namespace.
            _SB.Length = 0;
            _SB.Append('\0', 16);
            _SB.Length = 0;
            _SB.Concat(_CurrentDistance);
            _SB.Append("M");
            // _Score reads the builder, so it holds the new text.
            Text.text = _Score;
            Text.Commit();

            Vector3 pos = transform.localPosition;
            transform.localPosition = pos;
        }
    }

    private void EndRun(Game.RunData data)
    {
        Text.text = string.Empty;
        Text.Commit();
    }

    private void StartRun()
    {
        // Because this resets to 0, a first update that still reports distance 0 leaves the text
        // empty.
        _CurrentDistance = 0;
        Text.text = string.Empty;
        Text.Commit();
    }
}
