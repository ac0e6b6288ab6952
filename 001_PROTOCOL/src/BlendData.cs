/*
 * Serializable record of a source name and a target name, with a blending time that defaults to
 * NmAnimationBlendingHelper.DEFAULT_BLENDING_TIME.
 */
using UnityEngine;

// 블렌딩 데이터
[System.Serializable]
public class BlendData
{
    public string _strSourceName = string.Empty;
    public string _strTagetName = string.Empty;
    public float _fBlendingTime = NmAnimationBlendingHelper.DEFAULT_BLENDING_TIME;
}
