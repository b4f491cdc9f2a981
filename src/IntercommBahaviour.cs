/*
 * Builds the intercom list. Awake moves the item template under this object and disables it. Start
 * clones the template once per listed character into ItemsRoot and fills each clone with that
 * character's face data.
 */
using System.Collections.Generic;
using UnityEngine;

public class IntercommBahaviour : MonoBehaviour
{
  public List<BabelConsts.CHARACTERS> Communicators;
  public Transform ItemsRoot;
  public IntercommItemBehaviour ItemTemplate;

  void Awake()
  {
    ItemTemplate.transform.SetParent(transform);
    ItemTemplate.gameObject.SetActive(false);
  }

  void Start()
  {
    foreach(var communicator in Communicators)
    {
      var instance = Instantiate(ItemTemplate);
      instance.transform.SetParent(ItemsRoot);
      // Resets the scale after reparenting, which otherwise keeps the world scale.
      instance.transform.localScale = Vector3.one;
      instance.gameObject.SetActive(true);
      
      instance.Init(MainSceneHandler.Instance.FindFace(communicator));
    }
  }
}
