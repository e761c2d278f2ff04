/*
 * Plays the tube cut animation. Each collider in Collider2Ds is mapped by index to a fixed local
 * spot; a cut moves there, closes the blades SideA and SideB with a sound, reopens them and calls
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class TubeScissorTool : MonoBehaviour
{
	private Dictionary<Collider2D, Vector3> mMap=new Dictionary<Collider2D, Vector3>();
	/// <summary>
	/// Indexed in step with Collider2Ds, one entry per collider.
	/// </summary>
	private static readonly Vector3[] positions =
	{
		new Vector3(-0.67f, 2.93f),
		new Vector3(0.23f, 2.573f),
		new Vector3(1.183f, 1.731f),
		new Vector3(2.51f, 1.1f)
	};
	public SpriteRenderer SideA;
	public SpriteRenderer SideB;

	public Collider2D[] Collider2Ds;

	/// <summary>
	/// The ContainsKey guard means a repeat call adds nothing, so StartCut can call this to fill
	/// the map before Unity has run Start.
	/// </summary>
	private void Start()
	{
		for (var i = 0; i < Collider2Ds.Length; i++)
		{
			var col = Collider2Ds[i];
			var pos = positions[i];
			if (!mMap.ContainsKey(col))
			{
				mMap.Add(col, pos);
			}
		}
	}

	/// <summary>
	/// A collider missing from the map starts no cut, and onFinished is never called.
	/// </summary>
	public void StartCut(Collider2D col,Action onFinished)
	{
		Start();
		Debug.Log(col.name + "   " + mMap.Count);
		if (mMap.ContainsKey(col))
		{
			StartCoroutine(Cut(mMap[col],onFinished));
		}
	}

	/// <summary>
	/// Timeline: a 0.5 s move, a 0.4 s pause, 0.25 s closing, a 0.4 s pause and 0.25 s reopening,
	/// about 1.8 s in all.
	/// </summary>
	private IEnumerator Cut(Vector3 pos,Action onFinished)
	{
		yield return transform.DOLocalMove(pos, 0.5f).WaitForCompletion();
		yield return new WaitForSeconds(0.4f);
		AudioManager.Instance.PlaySoundEffect("UI/scissor");
		SideB.transform.DOLocalRotate(new Vector3(0, 0,-20), 0.25f);
		yield return SideA.transform.DOLocalRotate(new Vector3(0, 0, 24), 0.25f).WaitForCompletion();
		yield return new WaitForSeconds(0.4f);
		SideB.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.25f);
		yield return SideA.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.25f).WaitForCompletion();

		onFinished?.Invoke();
	}
}
