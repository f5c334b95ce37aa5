/*
 * Declares a serializable enum with two game-type values.
 */
using UnityEngine;

[System.Serializable]
public enum gameTypeNames {
	TimeAttack, CatOps
}
