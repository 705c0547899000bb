/*
 * Wraps a prefab, loaded by the name "GameCell" or from a given object, and on display stores its
 * RectTransform rect in m_size.
 */
using UnityEngine;
using WELDAREX.UI.Component.Data;

public class GameCell : AbsXMPrefab
{
	public GameCell():base("GameCell")
	{
	}

    public GameCell(GameObject _obj) :base(_obj)
    {
    }

    protected override void InitGameObject()
    {
    }

    protected override void RealDisplay()
    {
        base.RealDisplay();

        RectTransform rt = m_obj.GetComponent<RectTransform>();
        m_size = rt.rect;
    }
}
