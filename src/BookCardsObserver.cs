/*
 * Groups the book's unlocked cards by type each time this component is enabled. On enable it
 * clears and rebuilds one list per BookCardTypes value, refreshes every card's locked state, and
 * adds each unlocked card to the list of every type bit set in its mask. Locked cards are left out
 * of all lists. Init must have supplied the book before the first enable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BookCardsObserver : MonoBehaviour
{
    public IEnumerable<BookCardBehaviour>       Cards;
    /// <summary>
    /// Until the first enable this is empty, so the indexer throws KeyNotFoundException for any
    /// type.
    /// </summary>
    public                                      Dictionary<BookCardTypes, ICollection<BookCardBehaviour>> cardsByType   = new Dictionary<BookCardTypes, ICollection<BookCardBehaviour>>();
    private BookBehaviour                       book;
    private ICollection<BookCardBehaviour>      cards                                                                   = new List<BookCardBehaviour>();
    public IEnumerable<BookCardBehaviour>       this[BookCardTypes type]
    {
        get
        {
            return cardsByType[type];
        }
    }

    public void Init(BookBehaviour book)
    {
        this.book = book;
    }

    void OnEnable()
    {
        // Rebuilds on every enable, so achievements earned while hidden are reflected when the
        // book reopens.
        UpdateCards();
    }

    private void UpdateCards()
    {
        InitAllCardsByType();
        cards.Clear();

        foreach(BookCardBehaviour card in book.Cards)
        {
            card.UpdateLockedState();
            ClusterCard(card);
        }
    }

    private void ClusterCard(BookCardBehaviour card)
    {
        // A card with several type bits lands in several lists.
        if(card.CardData.IsUnlocked)
        {
            cards.Add(card);
            int     typesMask       = (int)card.CardData.TypesMask;
            foreach(BookCardTypes type in Enum.GetValues(typeof(BookCardTypes)))
            {
                if(BookCardTypesHelper.IsCardType(typesMask, type))
                {
                    cardsByType[type].Add(card);
                }
            }
        }
    }

    private void InitAllCardsByType()
    {
        cardsByType.Clear();
        foreach(BookCardTypes type in Enum.GetValues(typeof(BookCardTypes)))
        {
            cardsByType[type] = new List<BookCardBehaviour>();
        }
    }
}
