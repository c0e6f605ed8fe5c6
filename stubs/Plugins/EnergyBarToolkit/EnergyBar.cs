// Stand-in for Energy Bar Toolkit's EnergyBar (EnergyBar): the bar's value; SetValueCurrent keeps it within valueMin..valueMax.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public int valueMin = 0;
    public int valueMax = 100;
    public int valueCurrent = 50;

    public void SetValueCurrent(int value)
    {
        valueCurrent = Mathf.Clamp(value, valueMin, valueMax);
    }
}
