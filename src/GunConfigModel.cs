/*
 * Plain gun settings record whose SpecialTarget and SpecialUp lists have the same types as
 * BeAttacked's optional parameters.
 */
using System;
using System.Collections.Generic;

public class GunConfigModel
{
    public int Id;

    public string Name;

    public string Description;

    public float Range;

    public float Damage;

    public float CoolDown;

    public int Capacity;

    public List<string> SpecialTarget;

    public List<float> SpecialUp;

    public int LevelUnlock;

    public int LevelRecomend;
}
