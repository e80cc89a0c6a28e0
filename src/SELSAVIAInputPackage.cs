/*
 * Asset bundling the input template, the named profiles and the profile name to use by default on
 * each platform. GetProfile finds a profile by its position in ProfileNames.
 */
using System;
using UnityEngine;
using System.Linq;

[Serializable]
public class SELSAVIAInputPackage : ScriptableObject
{
	public SELSAVIAInputTemplate template;
	public SELSAVIAInputProfile[] profiles;
	
	public string defaultPCprofile = string.Empty;
	public string defaultJoypadPCprofile = string.Empty;
	public string defaultMacprofile = string.Empty;
	public string defaultJoypadMacProfile = string.Empty;
	
	public string[] ProfileNames
	{
		get
        {   
        	// Returns null rather than an empty array when there are no profiles; otherwise it
        	// returns a fresh array of names in profile order.
        	if((profiles == null) || (profiles.Length == 0))
        	{
        		return null;
        	}
        		
        	string[] names = new string[profiles.Length];
        	for(int i = 0;i < profiles.Length;i++)
        	{
				names[i] = profiles[i].profileID;
        	}
        	return names;
        }
	}
	
	public void AddProfile(SELSAVIAInputTemplate template)
	{
	    SELSAVIAInputProfile newProfile = new SELSAVIAInputProfile();
	    newProfile.BuildFromTemplate(template);
	    // Names follow the count, so with 2 profiles the new one is named profile 3.
	    newProfile.profileID = "profile "+(profiles.Length + 1);
	    Array.Resize(ref this.profiles,this.profiles.Length + 1);
	    this.profiles[this.profiles.Length - 1] = newProfile;
	}
	
	public void RemoveProfile(SELSAVIAInputProfile profile)
	{
	    // Removes by reference, dropping every entry that is this same object.
	    this.profiles = this.profiles.Where(t => t != profile).ToArray();
	}
	
	public SELSAVIAInputProfile GetProfile(string profileName)
	{
	    int profileIndex = Array.IndexOf(this.ProfileNames,profileName);
	    if(profileIndex == -1)
	    {
	        return null;
	    }
	    return this.profiles[profileIndex];
	}
}
