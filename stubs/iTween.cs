// Stand-in for the iTween tweening library (not here): MoveTo of the x position only, linear, with loops.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
	}

	public enum LoopType
	{
		none,
		loop,
	}

	bool m_IsLocal;
	float m_To;
	float m_From;
	float m_Time;
	float m_Elapsed;
	LoopType m_LoopType;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	// Moves the target's x (local when "islocal" is true, else world) to "x" over "time" seconds.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_IsLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.m_To = Convert.ToSingle(args["x"]);
		tween.m_Time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.m_LoopType = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
	}

	void Start()
	{
		m_From = m_IsLocal ? transform.localPosition.x : transform.position.x;
	}

	void Update()
	{
		m_Elapsed += Time.deltaTime;
		bool done = m_Time <= 0 || m_Elapsed >= m_Time;
		if (done && m_LoopType != LoopType.none && m_Time > 0)
		{
			m_Elapsed %= m_Time;
			done = false;
		}
		SetX(done ? m_To : m_From + (m_To - m_From) * (m_Elapsed / m_Time));
		if (done)
		{
			Destroy(this);
		}
	}

	void SetX(float x)
	{
		if (m_IsLocal)
		{
			Vector3 p = transform.localPosition;
			transform.localPosition = new Vector3(x, p.y, p.z);
		}
		else
		{
			Vector3 p = transform.position;
			transform.position = new Vector3(x, p.y, p.z);
		}
	}
}
