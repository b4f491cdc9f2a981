/*
 * Serializable data for one mail receiver: its behaviour, the package it expects, its face sprite
 * and its achievement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class Sc012MailingReceiver {
	public Sc012MailingReceiverBehaviour Behaviour;
	public Sc012MailingPackageBehaviour PackageExpected;
	public Sprite ReceiverFace;
    public BabelConsts.ACHIEVEMENTS Achievement;
}
