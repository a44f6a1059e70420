using UnityEngine;


[System.Serializable]
public class StageEntry : WeightedEntry
{
    [SerializeField]
    [RequiredField]
    private string stageName;

    public string StageName { get { return stageName; } }

    /// <summary>
    /// Valid only outside play mode, so entries are filtered out of weighted selection at runtime
    /// if callers use IsValid.
    /// </summary>
    public override bool IsValid { get { return !Application.isPlaying; } }


    public override string ToString()
    {
        return "StageEntry Stage: " + StageName + ", valid: " + IsValid;
    }
}
