/*
 * Shows the cart's travelled distance on a row of digit wheels. The wheel placed in the scene is
 * cloned to the left once for each further digit. Each DemonMoved step adds to the total and sends
 * every digit to its wheel. The wheels change only when the floored total changes.
 */
using UnityEngine;

public class NumberDial : MonoBehaviour {

    public PlayerCart       PC;
    public Transform        Wheel;
    private Transform       newWheel;
    public int              Digits                               =   8;
    
    public float            WheelSpacing                         =   1;

    private CylinderCounter[] CC;

    private int             CurrentValue = -1;
    private float           Distance;

    // Use this for initialization
    void Start () {
        PC.DemonMoved += UpdateDistance;

        CC = new CylinderCounter[Digits];
        CC[0] = Wheel.gameObject.GetComponent<CylinderCounter>();
        Wheel.parent = null;
        for (int i = 1; i < Digits; i++)
        {
            // Wheel i is placed i * WheelSpacing to the left of the original, so index 0 is the
            // rightmost, least significant digit.
            newWheel = Instantiate(Wheel, 
                Wheel.position + new Vector3(-i * WheelSpacing, 0, 0),
                Wheel.rotation);
            CC[i] = newWheel.GetComponent<CylinderCounter>();
        }
        Wheel.parent = transform;
        foreach(CylinderCounter c in CC)
        {
            c.InitWheel();
        }

        UpdateDial(0);
    }

    public void UpdateDistance(float distanceMoved)
    {
        Distance += distanceMoved;
        UpdateDial(Mathf.FloorToInt(Distance));
    }

    public void UpdateDial(int number)
    {
        if(number != CurrentValue)
        {
            CurrentValue = number;
            int digitcount = 0;
            int n = number;
            // Digits are read from the most significant down. With 8 wheels and 1234, wheels 7 to
            // 4 get 0 and wheels 3, 2, 1, 0 get 1, 2, 3, 4. A value with more digits than wheels
            // passes a quotient above 9 to the top wheel.
            int divider = (int)Mathf.Pow(10, Digits - 1);
            while(divider > 0 && digitcount < Digits)
            {              
                digitcount++;
                CC[Digits - digitcount].SetValue(n / divider);
                n = n % divider;
                divider /= 10;
            }
        }
    }
}
