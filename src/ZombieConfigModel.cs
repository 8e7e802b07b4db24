/*
 * Plain per-zombie settings; the controllers read CoolDown and Damage and lower Hp in place.
 */
using System;

public class ZombieConfigModel
{
    public int Id;

    public int Type;

    public string Name;

    public string Description;

    public float Range;

    public float Damage;

    public float CoolDown;

    public float Hp;

    public float MoveSpeed;
}
