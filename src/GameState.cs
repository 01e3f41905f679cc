/*
 * Serializable records pair a summon node or an enemy car with an availability flag, and a
 * ScriptableObject holds score, lives and a fatal enemy.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class SummonPos
{
	public Transform summonNode;
	public bool isAviable;
}

[System.Serializable]
public class EnemyClass
{
	public GameObject car;
	public bool isAviable;
}

public class GameState : ScriptableObject {

	public int Score;
	public int Lives;
	public GameObject FatalEnemy;

	void Awake() {
		DontDestroyOnLoad(this);
	}
}
