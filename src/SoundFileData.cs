/*
 * Pairs a sound's name and clip name with its Unity audio clip.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundFileData
{
   public  string name;
   public string clipName;
   public AudioClip soundClip;

}
