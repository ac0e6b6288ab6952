/*
 * Defines UpdatePackFunc, a callback delegate taking one untyped data argument.
 */
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public delegate void UpdatePackFunc(object Data);
