/*
 * Per-scene configuration component holding the scene id, next scene, floor, speaker faces and up
 * to three source- and target-language text assets. On Awake it loads each assigned text asset
 * into its localizer, groups the localizers by language and indexes Faces by character.
 * GetLocalizer and FindFace therefore depend on Awake having run. As an action target, DoIt treats
 * int data as an achievement id to mark done and finishes at once. Any other data goes to the
 * overridable DoItParametered, which by default just finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneConfig : MonoBehaviour
    , IActionParametered
{
    public int SceneId;
    public string NextScene;
    public FloorBehaviour Floor;
    public List<SpeakerConfig> Faces;

    // Localizer configuration
    public enum LanguageLocalizer { SourceLanguage, TargetLanguage }
    public TextAsset SourceLanguage1;
    public TextAsset SourceLanguage2;
    public TextAsset SourceLanguage3;
    public TextAsset TargetLanguage1;
    public TextAsset TargetLanguage2;
    public TextAsset TargetLanguage3;
    /// <summary>
    /// Null until Awake builds it, and GetLocalizer dereferences it without a check.
    /// </summary>
    private Dictionary<LanguageLocalizer, TextLocalizer[]> languageToLocalizer;
    
    // Localizers to be filled ad Awake()
    private TextLocalizer DummyLocalizer = new TextLocalizer();
    /// <summary>
    /// Each localizer exists even if its text asset is unassigned, so slots keep fixed indexes 0 to
    /// 2; an unassigned one is just never loaded.
    /// </summary>
    private TextLocalizer SLLocalizer1 = new TextLocalizer();
    private TextLocalizer SLLocalizer2 = new TextLocalizer();
    private TextLocalizer SLLocalizer3 = new TextLocalizer();
    private TextLocalizer TLLocalizer1 = new TextLocalizer();
    private TextLocalizer TLLocalizer2 = new TextLocalizer();
    private TextLocalizer TLLocalizer3 = new TextLocalizer();

    private Dictionary<BabelConsts.CHARACTERS, SpeakerConfig> CharacterToFace = new Dictionary<BabelConsts.CHARACTERS, SpeakerConfig>();


    public CharacterMoverBehaviour Mover {
        get {
            return Floor.Mover;
        }
    }

    // Languages

    public TextLocalizer GetLocalizer(LanguageLocalizer localizer, int index) {
        TextLocalizer result = null;
        TextLocalizer[] localizerList = languageToLocalizer.ContainsKey(localizer) ? languageToLocalizer[localizer] : null;
        // Example: SourceLanguage with index 2 returns SLLocalizer3, while index 3 or -1 is out of
        // range and falls back to DummyLocalizer, so callers never get null.
        if (localizerList != null && 0 <= index && localizerList.Length > index) {
            result = localizerList[index];
        }

        return result != null
            ? result
			: DummyLocalizer;
    }

    
    public SpeakerConfig FindFace(BabelConsts.CHARACTERS character) {
        SpeakerConfig result = null;
        // TryGetValue leaves result null for a character with no face, so callers must handle
        // null.
        this.CharacterToFace.TryGetValue(character, out result);
        return result;
    }


    private void Awake() {
        // localizer setup
        
        if (null != SourceLanguage1) { SLLocalizer1.Load(SourceLanguage1.ToString()); }
        if (null != SourceLanguage2) { SLLocalizer2.Load(SourceLanguage2.ToString()); }
        if (null != SourceLanguage3) { SLLocalizer3.Load(SourceLanguage3.ToString()); }
        if (null != TargetLanguage1) { TLLocalizer1.Load(TargetLanguage1.ToString()); }
        if (null != TargetLanguage2) { TLLocalizer2.Load(TargetLanguage2.ToString()); }
        if (null != TargetLanguage3) { TLLocalizer3.Load(TargetLanguage3.ToString()); }

        this.languageToLocalizer = new Dictionary<LanguageLocalizer, TextLocalizer[]>() {
                { LanguageLocalizer.SourceLanguage, new TextLocalizer[] { this.SLLocalizer1, this.SLLocalizer2, this.SLLocalizer3 } },
                { LanguageLocalizer.TargetLanguage, new TextLocalizer[] { this.TLLocalizer1, this.TLLocalizer2, this.TLLocalizer3 } }
            };


        // Organize faces
        foreach (var speakerConfig in Faces) {
            // Indexer assignment lets a later entry with the same Character replace an earlier one
            // instead of throwing; a null Faces list or entry throws here.
            this.CharacterToFace[speakerConfig.Character] = speakerConfig;
        }
    }

    // Actions

    public void DoIt(object sender, object data, System.Action<IEnumerable<ActionParametered>, bool> onFinish) {

        bool skipThis = false;
        if (null != data) {
            // Exact type check: only a boxed int counts, so other numeric types such as long fall
            // through to DoItParametered.
            if (typeof(int) == data.GetType()) {
                int achievementId = (int)data;
                MainSceneHandler.Instance.AchievementSetDone(achievementId);
                skipThis = true;
            }

            // The callback fires here only on the achievement path; null or non-int data leaves
            // finishing to DoItParametered.
            if (skipThis && null != onFinish) {
                onFinish(null, false);
            }
        }

        if (!skipThis) {
            DoItParametered(sender, data, onFinish);
        }
    }

    public void StopAction() {
    }

    /// <summary>
    /// Subclasses override this to handle null or non-int data and must call onFinish themselves,
    /// since DoIt does not on this path.
    /// </summary>
    protected virtual void DoItParametered(object sender, object data, System.Action<IEnumerable<ActionParametered>, bool> onFinish) {
        if (null != onFinish) {
            onFinish(null, false);
        }
    }
}
