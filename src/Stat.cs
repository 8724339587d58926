/*
 * Keeps one serializable stat's current value against a ceiling set at the same time; it can be
 * reduced in whole steps or emptied at once.
 */
using System;

[Serializable]
public class Stat
{
    public StatType type;
    public float consumptionRate;
    public float maxValue;
    public float value;

    // constructor
    public Stat(StatType type)
    {
        // maxValue and value stay 0 here, so IsFull is true and HasAny false until SetInitialValue
        // runs.
        this.type = type;
    }

    public Stat(StatType type, float consumptionRate, float value)
    {
        this.type = type;
        this.consumptionRate = consumptionRate;

        SetInitialValue(value);
    }

    public bool IsFull
    {
        get { return value >= maxValue; }
    }

    public bool HasAny
    {
        get { return value > 0.0f; }
    }

    public void SetInitialValue(float value)
    {
        // Setting both makes the stat start full.
        maxValue = value;
        this.value = value;
    }

    public void DecreaseValue(int amount)
    {
        // Not clamped, so value can go below zero.
        value -= amount;
    }

    public void Consume()
    {
        value = 0;
    }
}
