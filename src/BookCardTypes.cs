using System;

/// <summary>
/// The word types a book card can have. Each is one bit, and its name is the header of its column
/// in the cards CSV (columns 3 to 7).
/// </summary>
[Flags]
public enum BookCardTypes
{
    Noun                                        = 1 << 0,
    Verb                                        = 1 << 1,
    Adjective                                   = 1 << 2,
    Adverb                                      = 1 << 3,
    Phrase                                      = 1 << 4,
}
