/*
 * Stages of a share action: options shown, in progress, failed or complete.
 */
using UnityEngine;

public enum ShareStatus
{
	showingOptions,
	shareInProgress,
	shareFailed,
	shareComplete
}
