/*
 * Level record holding its waves; each wave gives a zombie id, a birth place and a timeline value.
 */
using System.Collections.Generic;

public class LevelConfigModel
{
    public int Id;

    public string Name;

    public string Description;

    public List<WaveConfigModel> Waves;
}

public class WaveConfigModel
{
    public int Id;

    public int ZomieId;

    public int BirthPlace;

    public float Timeline;
}
