/*
 * At start, writes the chosen world's star total from GetSaveData into the attached SpriteText as
 * "total/30"; a world with 17 stars shows "17/30".
 */
using UnityEngine;

public class WorldButtonsStarCountText : MonoBehaviour
{
    public enum World
    {
        World_1,
        World_2,
        World_3,
        World_4
    }

    public World world;

    void Start()
    {
        SpriteText text = GetComponent<SpriteText>();

        // The text is set only once, so totals saved later do not appear until the object starts
        // again.
        switch(world)
        {
            case World.World_1:
            text.Text = GetSaveData.world_1_TotalStar + "/30";
            break;

            case World.World_2:
            text.Text = GetSaveData.world_2_TotalStar + "/30";
            break;

            case World.World_3:
            text.Text = GetSaveData.world_3_TotalStar + "/30";
            break;

            case World.World_4:
            text.Text = GetSaveData.world_4_TotalStar + "/30";
            break;
        }
    }
}
