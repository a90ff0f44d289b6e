/*
 * Tallies how many stones the child generators will spawn, following the same rules they use to
 * instantiate clones. The component removes itself at Start.
 */
using UnityEngine;

public class TotalBlueStoneCount : MonoBehaviour
{
    public int totalCount;

    void Start()
    {
        Destroy(GetComponent<TotalBlueStoneCount>());
    }

    public void TotalCount()
    {
        BlueStoneGenerator[] blueStoneGenerator = gameObject.GetComponentsInChildren<BlueStoneGenerator>();
        int count = DefaultValues.ZERO;

        foreach (BlueStoneGenerator generator in blueStoneGenerator)
        {
            if (generator.generationType == BlueStoneGenerator.GenerationType.Point)
            {
                count += DefaultValues.THREE;
            }
            else if (generator.addSecondaryControl)
            {
                // The secondary curve's first stone is shared with the main curve. For example, 7
                // + (7 - 1) = 13.
                count += generator.blueStoneCount + (generator.secondaryBlueStoneCount - DefaultValues.ONE);
            }           
            else if (!generator.addSecondaryControl)
            {
                count += generator.blueStoneCount;
            }
        }

        totalCount = count;
    }
}
