/*
 * Extends the Sc001 scene configuration with an end screen reference.
 */
using UnityEngine;

public class Sc015SceneConfig : Sc001SceneConfig 
{
  public Sc015EndScreen EndScreen;
}
