/*
 * Holds a single version string constant and nothing else.
 */
using KGFUtils;
using KGFUtils.Settings;
using UnityEngine;

public class AMMSettings
{
    public const string VERSION_NUMBER = "1.6";
}
