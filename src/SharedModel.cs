/*
 * Holds game progress and session state in one lazily created instance, stored in Storage.Shared
 * under Key. Only the DataMember fields are serialized, so the IgnoreDataMember ones are back at
 * their defaults after every load. Save writes the cached instance and then flushes the storage.
 */
using System.Runtime.Serialization;
using UnityEngine;
using UnityFramework.Utilites;

[DataContract]
public class SharedModel
{
    const string Key = "__SharedModel";

    static SharedModel _instance;

    [DataMember]
    public int LaunchTimes;

    [DataMember]
    public bool GuideShown;

    [DataMember]
    public int HistoryLevel;

    [DataMember]
    public int HistoryWave;

    [DataMember]
    public int HistoryKill;

    [IgnoreDataMember]
    public int CurrentLevel;

    [IgnoreDataMember]
    public int CurrentWave;

    [IgnoreDataMember]
    public int CurrentKill;

    [IgnoreDataMember]
    public GunType SelectedGun;

    [IgnoreDataMember]
    public GameState GameState;

    public static SharedModel Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created on first access; when nothing is stored, the null from Get falls back to
                // a fresh model whose counters are zero.
                _instance = Storage.Shared.Get<SharedModel>(Key) ?? new SharedModel();
            }
            return _instance;
        }
    }

    public void Save()
    {
        Storage.Shared.Set<SharedModel>(Key, _instance);
        Storage.Shared.Save();
    }

}
