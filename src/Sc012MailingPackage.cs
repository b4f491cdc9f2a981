/*
 * Serializable pairing of a package id with its on-screen behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[System.Serializable]
public class Sc012MailingPackage {
	public int Id;
	public Sc012MailingPackageBehaviour Behaviour;
}
