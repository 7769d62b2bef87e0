/*
 * Keeps a regenerating fuel count persisted in PlayerPrefs, plus fonts that other scripts read
 * through the static instence. Awake loads the saved count and a comma-separated list of tick
 * values marking when each missing point returns, then saves. DecreaseFuel spends a point and
 * schedules its refill 15 minutes after the last pending one. Each frame, Update removes elapsed
 * times, restores a point for each, records the wait until the next, and saves. IncreseFuel adds
 * points and rebuilds the schedule for what is still missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class TestTime : MonoBehaviour {
    static public TestTime instence;
    public Font zhfont;
    public Font enfont;
    public Font enfont2;

    // 体力限制数目
    public int MAX_FUEL = 5;

    // 体力数值
    int _Fuel;
    // 每一点体力回复间隔
    static TimeSpan FUEL_RELOAD_TIME = new TimeSpan(0,15,0);
    // 每一点体力回复时间
    // 每15分钟回复一颗心
    List<DateTime> FuelReloadTimes = new List<DateTime>();
    // 下一点体力时间
    TimeSpan _NextFuel = new TimeSpan(0,0,0);

    void Awake()
    {
        instence = this;
        DontDestroyOnLoad(gameObject);
        Load();
        Saves();
    }
    // Use this for initialization
    void Start () {
        
    }
    // 加载体力
    public void Load()
    {
        MAX_FUEL = PlayerPrefs.GetInt("MAX_FUEL", MAX_FUEL);

        // A missing value defaults to a full MAX_FUEL count, and negative stored counts are
        // clamped to zero.
        _Fuel = PlayerPrefs.GetInt("Fuel", MAX_FUEL);
        if (_Fuel < 0)
            _Fuel = 0;

        string load_fuel_time_str = PlayerPrefs.GetString("FuelReloadTimes", string.Empty);
        string[] load_fuel_time_array = load_fuel_time_str.Split(',');
        for (int i = 0; i < load_fuel_time_array.Length; ++i)
        {
            if (load_fuel_time_array[i].Length<=0)
                continue;
            // Each entry is a DateTime.Ticks value written by Saves; empty pieces are skipped.
            long ld = long.Parse(load_fuel_time_array[i]);
            FuelReloadTimes.Add(new DateTime(ld));
        }

        // 如果数量不对

        int fuel_obj = MAX_FUEL - _Fuel;
        if (fuel_obj < 0)
            fuel_obj = 0;
        // Each missing point should have exactly one pending refill time. On a mismatch the list
        // is rebuilt from now: for example, MAX_FUEL 5 and _Fuel 3 give two entries, at now+15 and
        // now+30 minutes.
        if (fuel_obj != FuelReloadTimes.Count)
        {
            FuelReloadTimes.Clear();

            for (int i = 0; i < fuel_obj; ++i)
                DecreaseFuel(true);
        }
    }
    // 消耗1点体力
    public void DecreaseFuel(bool onlyrealoadtime = false)
    {
        // With onlyrealoadtime true, only a refill time is scheduled and the count is left alone;
        // Load relies on this to rebuild the list.
        if (_Fuel > 0 || onlyrealoadtime) {
            // 如果太多心的时候就不加入回复时间
            if (_Fuel <= MAX_FUEL) {
                // 尝试加入新的回复时间
                int num = FuelReloadTimes.Count;
                // Refills chain: each new one lands FUEL_RELOAD_TIME after the last pending one,
                // so points return one at a time.
                if (num == 0)
                    FuelReloadTimes.Add(DateTime.Now + FUEL_RELOAD_TIME);
                else
                    FuelReloadTimes.Add(FuelReloadTimes[num - 1] + FUEL_RELOAD_TIME);
            }

            if (!onlyrealoadtime)
                _Fuel--;
        }

    }

    // 保存体力
    public void Saves()
    {
        PlayerPrefs.SetInt("Fuel", Fuel);
        PlayerPrefs.SetInt("MAX_FUEL", MAX_FUEL);

        string save_fuel_time_str = string.Empty;
        for (int i = 0; i < FuelReloadTimes.Count; ++i)
        {
            if (i > 0)
                save_fuel_time_str += ",";
            save_fuel_time_str += FuelReloadTimes[i].Ticks.ToString();
        }
        PlayerPrefs.SetString("FuelReloadTimes", save_fuel_time_str);

        PlayerPrefs.Save();
    }

    // 体力回复
    void Update()
    {
        PlayerPrefs.SetInt("Fuel", _Fuel);
        DateTime dtNow = DateTime.Now;
        int frt_count = 0;
        while (frt_count<FuelReloadTimes.Count)
        {
            // Times are kept in ascending order, so the loop stops at the first one not yet
            // reached. Removing at frt_count shifts the next time into that index, so the index
            // never advances.
            if (dtNow >= FuelReloadTimes[frt_count])
            {
                // 确定下一个时间
                _NextFuel = new TimeSpan(0,0,0);
                FuelReloadTimes.RemoveAt(frt_count);

                // 恢复1点
                if (++_Fuel > MAX_FUEL)
                    _Fuel = MAX_FUEL;
            }
            else
            {
                _NextFuel = FuelReloadTimes[frt_count] - dtNow;
                break;
            }
        }
        // Saves runs every frame and includes a PlayerPrefs.Save call.
        Saves();
    }

    // 读取当前体力值
    public int Fuel
    {
        get
        {
            return _Fuel;
        }
    }

    // 读取下一点体力
    public TimeSpan NextFuelLevel
    {
        get
        {
            return _NextFuel;
        }
    }

    public void IncreseFuel(uint c)
    {
        _Fuel += (int)c;
        // Added points first cancel the latest pending refills. For example, with 3 pending and c
        // = 2, one remains; it is rescheduled at now + _NextFuel, and any further ones follow at
        // 15-minute steps.
        int num = FuelReloadTimes.Count - (int)c;
        FuelReloadTimes.Clear();
        if (num > 0)
        {
            DateTime startFuelReloadTime = DateTime.Now + _NextFuel;
            for (int i = 0; i < num; ++i)
            {
                FuelReloadTimes.Add(startFuelReloadTime);
                startFuelReloadTime += FUEL_RELOAD_TIME;
            }
        }
    }
}
