/*
 * Names two languages by their lowercase string keys.
 */
using UnityEngine;

public class LanguageDefine
{
    public const string Chinese = "chinese";

    public const string English = "english";
}
