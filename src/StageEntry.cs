using UnityEngine;


[System.Serializable]
public class StageEntry : WeightedEntry
{
    [SerializeField]
    [RequiredField]
    private string stageName;

    public string StageName { get { return stageName; } }

    /// <summary>
    /// Always valid outside play mode; at runtime only when it names a stage, so weighted
    /// selection skips entries without one.
    /// </summary>
    public override bool IsValid { get { return !Application.isPlaying || !string.IsNullOrEmpty(StageName); } }


    public override string ToString()
    {
        return "StageEntry Stage: " + StageName + ", valid: " + IsValid;
    }
}
