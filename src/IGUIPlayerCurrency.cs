/*
 * Read-only mana and money view for the GUI, with a change event that passes the source.
 */
using System;
using UnityEngine;

public interface IGUIPlayerCurrency : IGUIPlayerInterface
{
    int CurrentMana { get; }
    int MaxMana { get; }
    int CurrentMoney { get; }
    event Action<IGUIPlayerCurrency> OnCurrencyChanged;
}
