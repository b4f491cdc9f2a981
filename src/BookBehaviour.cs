/*
 * Builds the vocabulary book's cards from a comma-separated text asset and hands them to
 * BookCardsObserver. The first row is a header. Its fields from index 3 up to the last-but-one
 * field name BookCardTypes values. Each later row becomes one card. In each row, field 0 is the
 * translation, field 1 the word and field 2 the pronunciation. A non-empty field under a type
 * column tags the card with that type, and field 8, when present, names the achievement that
 * unlocks the card. Cards are cloned from a hidden template in Start, after Awake has hidden it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class BookBehaviour : MonoBehaviour
{
    /// <summary>
    /// Splits on commas and trims spaces around them. There is no quoting, so a field cannot
    /// contain a comma.
    /// </summary>
    private const string REGEX_LINE_SPLITTER    = @"\s*,\s*";

    /// <summary>
    /// An object in the scene that Awake reparents under this book and deactivates, so it stays
    /// hidden and is only cloned.
    /// </summary>
    public BookCardBehaviour                    CardTemplate;
    public Transform                            CardsRoot;
    public TextAsset                            CardsConfig;
    public BookCardsObserver                    CardsObserver;

    /// <summary>
    /// Filled in Start and read by BookCardsObserver each time it is enabled.
    /// </summary>
    public IList<BookCardBehaviour>             Cards   = new List<BookCardBehaviour>();


    private void Awake()
    {
        CaptureCardTemplate();
    }

    private void Start()
    {
        // The cards are built before the observer receives this book, so it sees the full list
        // through Cards.
        CreateCards();
        CardsObserver.Init(this);
    }

    private void CaptureCardTemplate()
    {
        CardTemplate.transform.SetParent(transform);
        CardTemplate.gameObject.SetActive(false);
    }

    private void CreateCards()
    {
        // Config rows end with either LF or CRLF; a lone CR is not treated as a line break, so it
        // stays in the last field of the row. The line breaks at the end of the text make no row.
        string[]                lines          = Regex.Split(CardsConfig.text.TrimEnd('\r', '\n'), @"\n|\r\n");
        IEnumerator             lineEnumerator = lines.GetEnumerator();

        if(lineEnumerator.MoveNext())
        {
            // Header row; it fixes how many type columns every data row is read with.
            BookCardTypes[] cardTypes   = ParseFirstLine(lineEnumerator.Current as string);

            // Every following row becomes one card.
            while(lineEnumerator.MoveNext())
            {
                BookCardData        cardData    = ParseCardDataLine(lineEnumerator.Current as string, cardTypes);
                BookCardBehaviour   card        = BuildCard(cardData);
                Cards.Add(card);
            }
        }
    }

    /// <summary>
    /// The last field is not a type. For example, "tr, word, pron, A, B, C, unlock" has 7 fields,
    /// giving 3 types read from indexes 3 to 5. The header needs at least four fields, and each
    /// type name must be a BookCardTypes member or Enum.Parse throws.
    /// </summary>
    private BookCardTypes[] ParseFirstLine(string line)
    {
        string[]        data            = Regex.Split(line, REGEX_LINE_SPLITTER);
        BookCardTypes[] cardTypes       = new BookCardTypes[data.Length - 4];
        int             dataIndex       = 3;

        for(int cardTypeIndex = 0; cardTypeIndex < cardTypes.Length; ++cardTypeIndex)
        {
            cardTypes[cardTypeIndex]    = (BookCardTypes)Enum.Parse(typeof(BookCardTypes), data[dataIndex]);
            ++dataIndex;
        }

        return cardTypes;
    }

    /// <summary>
    /// A row must have at least 3 plus the type count fields or indexing throws. The HashSet keeps
    /// each type once.
    /// </summary>
    private BookCardData ParseCardDataLine(string line, BookCardTypes[] cardTypes)
    {
        string[]                data            = Regex.Split(line, REGEX_LINE_SPLITTER);
        ICollection<BookCardTypes> typesCollection = new HashSet<BookCardTypes>();
        int                     dataIndex       = 3;
        int                     endIndex        = dataIndex + cardTypes.Length;
        int                     cardTypeIndex   = 0;
        while(dataIndex < endIndex)
        {
            if(!string.IsNullOrEmpty(data[dataIndex]))
            {
                typesCollection.Add(cardTypes[cardTypeIndex]);
            }
            ++dataIndex;
            ++cardTypeIndex;
        }


        return new BookCardData
        {
            Pronunciation           = data[2],
            Word                    = data[1],
            Translation             = data[0],
            TypesMask               = BookCardTypesHelper.BuildMask(typesCollection),
            UnlockedWhenSetter      = 9 <= data.Length ? data[8] : null
        };
    }

    /// <summary>
    /// Reparenting keeps the world transform, so the local scale is reset to one. The clone of the
    /// inactive template is inactive until it is activated here. Setting CardData last fills the
    /// texts and the lock state.
    /// </summary>
    private BookCardBehaviour BuildCard(BookCardData data)
    {
        BookCardBehaviour       newCard = Instantiate<BookCardBehaviour>(CardTemplate);

        newCard.transform.SetParent(CardsRoot);
        newCard.transform.localScale    = Vector3.one;
        newCard.gameObject.SetActive(true);
        newCard.CardData                = data;

        return newCard;
    }
}

public class BookCardBehaviour : MonoBehaviour
{
    public GameObject               ContentRoot;
    public GameObject               ContentBlocker;
    public UnityEngine.UI.Text      TxtPronunciation;
    public UnityEngine.UI.Text      TxtWord;
    public UnityEngine.UI.Text      TxtTranslation;

    private BookCardData            cardData;
    /// <summary>
    /// The setter refreshes the texts and the locked state, so assigning the same object again also
    /// redraws the card.
    /// </summary>
    public BookCardData CardData
    {
        get
        {
            return cardData;
        }
        set
        {
            cardData            = value;
            UpdateData();
            UpdateLockedState();
        }
    }

    /// <summary>
    /// The blocker is shown exactly when the content is hidden, using ContentRoot's own active
    /// flag.
    /// </summary>
    public void UpdateLockedState()
    {
        ContentRoot.SetActive(CardData.IsUnlocked);
        ContentBlocker.SetActive(!ContentRoot.activeSelf);
    }

    private void UpdateData()
    {
        TxtPronunciation.text   = cardData.Pronunciation;
        TxtWord.text            = cardData.Word;
        TxtTranslation.text     = cardData.Translation;
    }
}

public class BookCardData
{
    public string                           Pronunciation;
    public string                           Word;
    public string                           Translation;
    public BookCardTypes                    TypesMask;
    /// <summary>
    /// Null means no unlock condition, so the card is never unlocked.
    /// </summary>
    public BabelConsts.ACHIEVEMENTS?        UnlockedWhen;
    /// <summary>
    /// Any value Enum.Parse rejects, including null or an empty string, becomes null. Numeric
    /// strings such as "5" parse to that value.
    /// </summary>
    public string UnlockedWhenSetter
    {
        set
        {
            try
            {
                UnlockedWhen    = (BabelConsts.ACHIEVEMENTS)Enum.Parse(typeof(BabelConsts.ACHIEVEMENTS), value);
            }
            catch
            {
                UnlockedWhen    = null;
            }
        }
    }
    /// <summary>
    /// Checks the game-wide achievement on each read, so the result follows achievements granted
    /// later.
    /// </summary>
    public bool IsUnlocked
    {
        get
        {
            return UnlockedWhen.HasValue && MainSceneHandler.Instance.AchievementIsDone((int)UnlockedWhen.Value);
        }
    }
}

public class BookCardTypesHelper
{
    /// <summary>
    /// ORs the type values together; an empty collection gives 0.
    /// </summary>
    public static BookCardTypes BuildMask(IEnumerable<BookCardTypes> cardTypes)
    {
        int     result      = 0;

        foreach(BookCardTypes type in cardTypes)
        {
            result          |= (int)type;
        }

        return (BookCardTypes) result;
    }

    /// <summary>
    /// True when the candidate shares any bit with the type, so a type whose value is 0 never
    /// matches.
    /// </summary>
    public static bool IsCardType(int candidate, BookCardTypes ofType)
    {
        return 0 != (candidate & (int) ofType);
    }
}
