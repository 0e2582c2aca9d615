/*
 * Carries one error popup request, passed to IPopupService.Error: its kind, message text, callback
 * and a time value.
 */
using System;

public struct ErrorPopupData
{
	public ErrorPopupType type;
	public string message;
	public Action action;
	public float time;
}
