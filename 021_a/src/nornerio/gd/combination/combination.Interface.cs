/*
 * Declares the methods combination values expose: type, card views, replacement, strength, and a
 * one-argument _higher_QMARK_ check.
 */
using System;
using System.Dynamic;
using clojure.lang;
using Object = System.Object;

namespace nornerio.gd.combination
{
    public interface Combination
    {
        Object PokerType();
        Object _cards();
        Object _as_cards();
        Object _replace();
        Object _strength();
        Object _higher_QMARK_(Object p0);
    }
}
