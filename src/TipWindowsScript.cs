using System.Collections;
using UnityEngine;

/// <summary>
/// Tip popup that sizes its background to the tip's row count and points an arrow at the given
/// spot.
/// </summary>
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
        // Para must hold "N" as an int index into Tip_link and Tip_row, and "x" and "y" as floats
        // in world units.
        int num = (int)Para["N"];
        CloseButton.GetComponent<GameButton>().addEventListener(Event.EVENT_MOUSE_UP, CloseHandle);
        float a = CoordinateSystem.UnityYToFlashY((float)Para["y"] * 100f);
        float num2 = (float)Tip_row[num] * row_height;
        GameObject gameObject = Object.Instantiate(Tip_link[num]) as GameObject;
        gameObject.transform.parent = TipInfo.transform;
        gameObject.transform.position = new Vector3(0f, 0.1f, 0f);
        // Centre height is rows times 26 plus 10 padding: 3 rows give 88, a scale of 88/24 on the
        // 24-high centre piece.
        float num3 = num2 + 10f;
        Center_BG.transform.localScale = new Vector3(1f, num3 / center_height, 1f);
        float num4 = CoordinateSystem.UnityYToFlashY(Center_BG.transform.position.y * 100f);
        // Flash y grows downward, so the top piece sits half the centre plus half its own height
        // above the centre.
        float num5 = num4 - num3 / 2f - top_height / 2f;
        float num6 = num4 + num3 / 2f + buttom_height / 2f;
        Top_BG.transform.position = new Vector3(0f, CoordinateSystem.FlashYToUnityY(num5) / 100f, 0f);
        Buttom_BG.transform.position = new Vector3(0f, CoordinateSystem.FlashYToUnityY(num6) / 100f, 0f);
        CloseButton.transform.position = new Vector3(0f, Buttom_BG.transform.position.y - 0.14f, CloseButton.transform.position.z);
        // Total box height: 24 + centre + 24 + 10; with 3 rows this is 146.
        float num7 = top_height + num3 + buttom_height + 10f;
        Arrow_Obj = (Object.Instantiate(Arrow_link) as Animator);
        Arrow_Obj.transform.parent = base.transform;
        // When the box and arrow would not fit below the target within 100 of the bottom edge, the
        // box is placed above the target instead.
        if (a + num7 + arrow_height + 20f > CoordinateSystem.Clip_height - 100f)
        {
            Arrow_Obj.transform.position = new Vector3((float)Para["x"], (float)Para["y"], 0f);
            float x = TipInfo.transform.position.x;
            // Distances are in Flash pixels and are divided by 100 to convert to world units.
            float num8 = Arrow_Obj.transform.position.y + arrow_height / 100f + buttom_height / 100f + num3 / 2f / 100f;
            // The arrow is rotated to face from the box toward the target; 57.29578 converts
            // radians to degrees.
            float z = Mathf.Atan2(Arrow_Obj.transform.position.y - num8, Arrow_Obj.transform.position.x - x) * 57.29578f;
            Arrow_Obj.transform.eulerAngles = new Vector3(0f, 0f, z);
            TipInfo.transform.position = new Vector3(x, num8, 0f);
        }
        else
        {
            Arrow_Obj.transform.position = new Vector3((float)Para["x"], (float)Para["y"], 0f);
            float x2 = TipInfo.transform.position.x;
            float num9 = Arrow_Obj.transform.position.y - arrow_height / 100f - top_height / 100f - num3 / 2f / 100f;
            float z2 = Mathf.Atan2(Arrow_Obj.transform.position.y - num9, Arrow_Obj.transform.position.x - x2) * 57.29578f;
            Arrow_Obj.transform.eulerAngles = new Vector3(0f, 0f, z2);
            TipInfo.transform.position = new Vector3(x2, num9, 0f);
        }
    }

    public void CloseHandle()
    {
        (Game as TipEx).CloseTipHandle();
    }

    public void Dispose()
    {
        // The arrow is a separate instance and is destroyed here so it does not outlive the
        // window.
        if (Arrow_Obj != null)
        {
            Object.Destroy(Arrow_Obj.gameObject);
            Arrow_Obj = null;
        }
        base.Dispose();
        Object.Destroy(base.gameObject);
    }
}
