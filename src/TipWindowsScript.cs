/*
 * Builds a tooltip box with an arrow pointing at a target position. init reads the tip index "N"
 * and the target "x" and "y" from Para. It stretches the centre background to fit that tip's row
 * count, then places the top and bottom caps and the close button around it. Finally it spawns the
 * arrow at the target, puts the box on one side of it and rotates the arrow toward the target.
 * Layout is worked in pixel-style coordinates and converted to Unity units with a factor of 100.
 */
using System.Collections;
using UnityEngine;

public class TipWIndowsScript : WindowsBase
{
    public GameObject TipInfo;

    public GameObject CloseButton;

    public GameObject Top_BG;

    public GameObject Center_BG;

    public GameObject Buttom_BG;

    public GameObject[] Tip_link;

    public int[] Tip_row;

    public Animator Arrow_link;

    private Animator Arrow_Obj;

    private float top_height = 24f;

    private float center_height = 24f;

    private float buttom_height = 24f;

    private float row_height = 26f;

    private float arrow_height = 55f;

    public void init(Hashtable Para)
    {
        // Para must hold "N" as an int and "x" and "y" as floats, or the unboxing casts throw.
        int tipIndex = (int)Para["N"];
        CloseButton.GetComponent<GameButton>().addEventListener(Event.EVENT_MOUSE_UP, CloseHandle);
        // The target's y is scaled by 100 and converted so it can be compared with Clip_height
        // below.
        float targetY = CoordinateSystem.UnityYToFlashY((float)Para["y"] * 100f);
        float rowsHeight = Tip_row[tipIndex] * row_height;
        GameObject tip = Object.Instantiate(Tip_link[tipIndex]) as GameObject;
        tip.transform.parent = TipInfo.transform;
        tip.transform.position = new Vector3(0f, 0.1f, 0f);
        // The centre height is rows × 26 + 10. For example, 3 rows give 88, a scale of 88 / 24 ≈
        // 3.67.
        float centerSize = rowsHeight + 10f;
        Center_BG.transform.localScale = new Vector3(1f, centerSize / center_height, 1f);
        float centerY = CoordinateSystem.UnityYToFlashY(Center_BG.transform.position.y * 100f);
        // Each cap's centre sits half a cap beyond the centre's edge. With a centre of 88, the
        // offset is 44 + 12 = 56.
        float topY = centerY - centerSize / 2f - top_height / 2f;
        float bottomY = centerY + centerSize / 2f + buttom_height / 2f;
        Top_BG.transform.position = new Vector3(0f, CoordinateSystem.FlashYToUnityY(topY) / 100f, 0f);
        Buttom_BG.transform.position = new Vector3(0f, CoordinateSystem.FlashYToUnityY(bottomY) / 100f, 0f);
        CloseButton.transform.position = new Vector3(0f, Buttom_BG.transform.position.y - 0.14f, CloseButton.transform.position.z);
        // Continuing the example: 24 + 88 + 24 + 10 = 146.
        float boxHeight = top_height + centerSize + buttom_height + 10f;
        Arrow_Obj = Object.Instantiate(Arrow_link) as Animator;
        Arrow_Obj.transform.parent = transform;
        // If the target plus box, arrow and a 20 margin would reach past Clip_height − 100, the
        // box is placed at a higher Unity y than the arrow instead of a lower one.
        if (targetY + boxHeight + arrow_height + 20f > CoordinateSystem.Clip_height - 100f)
        {
            Arrow_Obj.transform.position = new Vector3((float)Para["x"], (float)Para["y"], 0f);
            float boxX = TipInfo.transform.position.x;
            float boxY = Arrow_Obj.transform.position.y + arrow_height / 100f + buttom_height / 100f + centerSize / 2f / 100f;
            // The arrow is rotated to face from the box toward the target.
            float angle = Mathf.Atan2(Arrow_Obj.transform.position.y - boxY, Arrow_Obj.transform.position.x - boxX) * Mathf.Rad2Deg;
            Arrow_Obj.transform.eulerAngles = new Vector3(0f, 0f, angle);
            TipInfo.transform.position = new Vector3(boxX, boxY, 0f);
        }
        else
        {
            Arrow_Obj.transform.position = new Vector3((float)Para["x"], (float)Para["y"], 0f);
            float boxX = TipInfo.transform.position.x;
            // The box centre is one arrow length, one top cap and half the centre below the arrow
            // in Unity units.
            float boxY = Arrow_Obj.transform.position.y - arrow_height / 100f - top_height / 100f - centerSize / 2f / 100f;
            float angle = Mathf.Atan2(Arrow_Obj.transform.position.y - boxY, Arrow_Obj.transform.position.x - boxX) * Mathf.Rad2Deg;
            Arrow_Obj.transform.eulerAngles = new Vector3(0f, 0f, angle);
            TipInfo.transform.position = new Vector3(boxX, boxY, 0f);
        }
    }

    public void CloseHandle()
    {
        (Game as TipEx).CloseTipHandle();
    }

    public void Dispose()
    {
        // The arrow is a separate instance, so it is destroyed and cleared before the base
        // cleanup.
        if (Arrow_Obj != null)
        {
            Object.Destroy(Arrow_Obj.gameObject);
            Arrow_Obj = null;
        }
        base.Dispose();
        Object.Destroy(gameObject);
    }
}
