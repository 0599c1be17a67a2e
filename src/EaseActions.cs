/*
 * Ease curve kinds and directions, each numbered from 0 in declaration order.
 */
using UnityEngine;



public enum EaseActionType
{
	EaseNone,
	EaseNormal,
	EaseCubic,
	EaseExponential,
	EaseElastic,
}

public enum EaseType
{
	EaseIn,
	EaseOut,
	EaseInOut,
}
