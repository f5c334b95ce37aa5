/*
 * Declares a serializable enum of eleven object categories, Food through Trash.
 */
using UnityEngine;

[System.Serializable]
public enum objTypeNames {
	Food,
	Kitchen,
	Appliance,
	Furniture,
	Electronics,
	Bedding,
	Games,
	Toy,
	Office,
	Toiletry,
	Trash
}
