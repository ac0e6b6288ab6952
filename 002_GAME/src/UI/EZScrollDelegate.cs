/*
 * Callback type taking a UI object and an integer index.
 */
using UnityEngine;

public delegate void EZScrollDelegate(IUIObject obj, int index);
