/*
 * Serializable weight entry: weight defaults to 1 and is editable in the inspector, and IsValid
 * stays true unless a subclass overrides it.
 */
using UnityEngine;

using Brimedor;

[System.Serializable]
public class WeightedEntry : IWeightedEntry
{
	[SerializeField]
    [Count(typeof(WeightedEntry), typeof(float),"%")]
	private float weight = 1;


	public float Weight { get { return weight; } set { weight = value; } }

    public virtual bool IsValid { get { return true; } }
}
