// Stand-in for PlayMaker's FSM component: owns an Fsm, starts it on Start and drives it every frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

public class PlayMakerFSM : MonoBehaviour
{
	private Fsm m_fsm = new Fsm();

	public Fsm Fsm
	{
		get { return m_fsm; }
	}

	private void Awake()
	{
		m_fsm.Bind(gameObject);
	}

	private void Start()
	{
		m_fsm.Start();
	}

	private void Update()
	{
		m_fsm.Update();
	}
}
