/*
 * A serializable record of one interviewee: the text ids for name, age and country, the id the
 * game wants from them, and their speaker settings. Name, Age and Country resolve those ids to
 * target-language text each time they are read.
 */
using System;
using UnityEngine;

[Serializable]
public class Sc010InterviewedData
{
    public Sprite Image;
    public int PackageNumber;

    #region Records

    public string NameId;
    public string AgeId;
    public string CountryId;
    public string RequestedId;
    public SpeakerConfig Character;

    public String Name { get { return ChatTextData.NewAsTargetLanguage(NameId, false, ChatTextData.ChatTextHAligh.LEFT).Text; } }
    public int Age
    {
        get
        {
            int age;
            // Age text that does not parse as an integer gives 0.
            return int.TryParse(ChatTextData.NewAsTargetLanguage(AgeId, false, ChatTextData.ChatTextHAligh.LEFT).Text, out age) ? age : 0;
        }
    }
    public String Country { get { return ChatTextData.NewAsTargetLanguage(CountryId, false, ChatTextData.ChatTextHAligh.LEFT).Text; } }
    #endregion
}
