/*
 * Central scene controller, reached through a lazily found singleton. Events raised anywhere are
 * queued and delivered to all registered handlers in LateUpdate. Handler additions and removals
 * are also queued and applied at the start of that pass. Action lists go to an ActionSequencer. A
 * cutscene marked unstoppable blocks new queues until its final reset action, which is this
 * object's own DoIt, runs. It also owns BabelsPersistent and forwards achievement calls either to
 * scene 0 for game-wide flags or to the current SceneConfig id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainSceneHandler : MonoBehaviour, IActionParametered
{
    /// <summary>
    /// Unity's overloaded equality treats a destroyed object as null, so after a scene unload a new
    /// handler can take this slot.
    /// </summary>
    private static MainSceneHandler                 instance;

    public ChatFrameBehaviour                       Chat;

    public SceneConfig                              SceneConfig     { get; private set; }
    public BabelsPersistent                         Persistent      { get; private set; }

    private CutsceneBehaviour                       cutsceneBehaviour;
    private ActionSequencer                         ActionSequencer;
    private Cutscene                                currentCutscene;

    private HashSet<ISceneEventHandler>             eventHandlers           = new HashSet<ISceneEventHandler>();
    private HashSet<ISceneEventHandler>             eventHandlersToAdd      = new HashSet<ISceneEventHandler>();
    private HashSet<ISceneEventHandler>             eventHandlersToRemove   = new HashSet<ISceneEventHandler>();
    private IList<SceneEvent>                       eventRaised             = new List<SceneEvent>();

    private bool                                    currentCutsceneStoppable = true; 

    private ItemsEventHandler                       itemsEventHandler;

    public static MainSceneHandler      Instance
    {
        get
        {
            // If no MainSceneHandler exists in the scene, the lookup returns null and Init throws.
            if(null == instance)
            {
                instance                = FindObjectOfType<MainSceneHandler>();
                instance.Init(true);
            }
            return instance;
        }
    }

    public void EnqueueActions(Cutscene cutscene, bool clear = true)
    {
        if(null == cutscene)
        {
            return;
        }

        // While an unstoppable cutscene runs, the new cutscene is ignored and not stored.
        bool    stillPlayingUnstoppable = null != currentCutscene && !currentCutsceneStoppable;

        if(!stillPlayingUnstoppable)
        {
            // Add action to reset
            cutscene.Actions.Add(new ActionParametered(this, this, null));
            currentCutscene = cutscene;
            EnqueueActions(cutscene.Actions, cutscene.Stoppable, true);
        }
    }

    public void EnqueueActions(IEnumerable<ActionParametered> actions, bool stoppable = true, bool clear = true)
    {
        // Plain action lists do not set currentCutscene, so only a cutscene started by the
        // overload above can block here.
        bool    stillPlayingUnstoppable = null != currentCutscene && !currentCutsceneStoppable;

        if(!stillPlayingUnstoppable)
        {
            if(clear)
            {
                // Stops and empties the sequencer before the new actions start.
                ActionSequencer.Stop(clear);
            }

            // Recorded for later calls; it matters only while currentCutscene is set.
            currentCutsceneStoppable    = stoppable;
            ActionSequencer.Enqueue(actions, false);
        }
    }

    public void AddEventHandler(ISceneEventHandler eventHandler)
    {
        // Deferred to the next LateUpdate so the handler set is never changed while events are
        // dispatched.
        eventHandlersToAdd.Add(eventHandler);
    }

    public bool RemoveEventHandler(ISceneEventHandler eventHandler)
    {
        // A handler only queued for adding is not in eventHandlers yet, so this returns false and
        // the handler is still added.
        bool    result  = eventHandlers.Contains(eventHandler);
        if(result)
        {
            eventHandlersToRemove.Add(eventHandler);
        }

        return result;
    }

    public void RaiseEvent(SceneEvent theEvent)
    {
        // Queued and delivered in raise order during the next LateUpdate.
        eventRaised.Add(theEvent);
    }

    public void RaiseEvent(string theEvent)
    {
        RaiseEvent(new SceneEvent(theEvent));
    }

    public void PlayCutscene(string key, object data = null)
    {
        if(null != cutsceneBehaviour)
        {
            EnqueueActions(cutsceneBehaviour.GetCutscene(key, data));
        }
        else
        {
            Debug.LogWarning("None CutsceneBehaviour found in the scene");
        }
        
    }

    public void AchievementSetDone(int achievementIndex)
    {
        // Scene id 0 holds game-wide achievements; the Scene* methods below use
        // SceneConfig.SceneId.
        Persistent.AchievementSetDone(0, achievementIndex);
    }

    public void AchievementSetUndone(int achievementIndex)
    {
        Persistent.AchievementSetUndone(0, achievementIndex);
    }

    public bool AchievementIsDone(int achievementIndex)
    {
        return Persistent.AchievementIsDone(0, achievementIndex);
    }

    public void SceneAchievementSetDone(int achievementIndex)
    {
        Persistent.AchievementSetDone(SceneConfig.SceneId, achievementIndex);
    }

    public void SceneAchievementSetUndone(int achievementIndex)
    {
        Persistent.AchievementSetUndone(SceneConfig.SceneId, achievementIndex);
    }

    public bool SceneAchievementIsDone(int achievementIndex)
    {
        return Persistent.AchievementIsDone(SceneConfig.SceneId, achievementIndex);
    }

    /// <summary>
    /// Runs as the final action of each cutscene. Completion is reported first. A non-empty string
    /// in data loads that level; otherwise the cutscene lock is released.
    /// </summary>
    public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
    {
        if(null != onFinish)
        {
            onFinish.Invoke(null, false);
        }

        string                  levelName   = data as string;

        if(!string.IsNullOrEmpty(levelName))
        {
            Application.LoadLevel(levelName);
        }
        else
        {
            currentCutscene = null;
            currentCutsceneStoppable = true;
        }
    }

    public void StopAction()
    {
        
    }

    public SpeakerConfig FindFace(BabelConsts.CHARACTERS? character)
    {
        // Looks in the scene's config first, then in the game config. A null character gives null.
        SpeakerConfig       result          = null;

        if(character.HasValue)
        {
            result      = SceneConfig.FindFace(character.Value);
            if(null == result)
            {
                result  = GameConfig.Instance.FindFace(character.Value);
            }
        }

        return result;
    }

    private void Awake()
    {
        bool        construct               = false;

        // Only the first handler builds state. A later one re-runs the scene lookups on the
        // existing instance.
        if(null == instance)
        {
            instance                        = this;
            construct                       = true;
        }

        instance.Init(construct);
    }

    private void Init(bool construct)
    {
        if(construct)
        {
            // Created once per instance, so the inventory and the sequencer belong to the first
            // handler.
            Persistent          = new BabelsPersistent();
            itemsEventHandler   = new ItemsEventHandler(this);
            ActionSequencer     = gameObject.AddComponent<ActionSequencer>();
        }

        SceneConfig                             = FindObjectOfType<SceneConfig>();
        if(null == SceneConfig)
        {
            // Guarantees SceneConfig is never null after Init.
            SceneConfig                         = gameObject.AddComponent<SceneConfig>();
        }

        cutsceneBehaviour                       = FindObjectOfType<CutsceneBehaviour>();
    }

    void LateUpdate()
    {
        // Removals are applied before additions, so a handler queued for both in one frame ends up
        // registered.
        if(0 < eventHandlersToRemove.Count)
        {
            
            foreach(ISceneEventHandler handler in eventHandlersToRemove)
            {
                eventHandlers.Remove(handler);
            }
            eventHandlersToRemove.Clear();
        }

        if(0 < eventHandlersToAdd.Count)
        {
            foreach(ISceneEventHandler handler in eventHandlersToAdd)
            {
                eventHandlers.Add(handler);
            }
            eventHandlersToAdd.Clear();
        }

        // Events raised while dispatching are appended and handled in this same pass, but handlers
        // queued during it wait for the next frame. HashSet order is unspecified, so handlers must
        // not depend on call order.
        while(0 < eventRaised.Count)
        {
            SceneEvent  theEvent        = eventRaised[0];
            eventRaised.RemoveAt(0);

            foreach(ISceneEventHandler handler in eventHandlers)
            {
                handler.HandleEvent(theEvent);
            }
        }
    }
}
