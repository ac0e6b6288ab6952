/*
 * Keeps one shared object holding a user ID and password, created on first access through
 * Instance.
 */
using System.Xml.Serialization;
using UnityEngine;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;


public class RENROMEXManager {
    public string userId;
    public string userPw;

    /// <summary>
    /// Because this constructor is public, callers can still create separate instances alongside
    /// the shared one.
    /// </summary>
    public RENROMEXManager() { }
    private static RENROMEXManager _instance = null;
    public static RENROMEXManager Instance {
        get
        {
            if (_instance == null)
            {
                _instance = new RENROMEXManager();
            }
            return _instance;
        }
    }
}
