/*
 * Serializable holder grouping four UILabel references and one UISprite so they can be assigned
 * together in the Inspector.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UIfightinfo
{
    public UILabel name;
    public UILabel kill;
    public UILabel death;
    public UILabel build;
    public UISprite bg;
}
