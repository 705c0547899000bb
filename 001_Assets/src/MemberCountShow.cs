/*
 * Offers two public methods whose empty bodies do nothing when called.
 */
using UnityEngine;
using UnityEngine.UI;
	
public class MemberCountShow : MonoBehaviour
{

    public void SetCount(int _count)
    {

    }

    public void SetCountAndDistance()
    {

    }
}
