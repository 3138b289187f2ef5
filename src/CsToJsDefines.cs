/*
 * Declares a callback type that reports a message with a float progress value.
 */
using UnityEngine;

public delegate void ProgressUpdateDelegate(string msg, float progress);
