/*
 * Checks that the Editor scene paints Grid tiles only while Mouse0 is held.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class EditorTests
{
    [Fact]
    public void HeldButtonPaintsTheGridTileUnderTheMouse()
    {
        Play.Start("Editor");
        Play.Keys("mouse=450,300 Mouse0 x2");
        Play.Keys("mouse=125,100 Mouse0");
        var screen = Play.Keys("mouse=700,400 x3");
        var cells = Play.Find("Tilemap").GetComponent<Tilemap>().paintedCells;
        // The third mouse position, given without Mouse0, paints no cell. The expected cells fit a
        // camera at 0.02 units per pixel: (125,100) maps to (-5.5,-3), which floors to (-6,-3).
        Assert.Equal(new[] { new Vector3Int(1, 1, 0), new Vector3Int(-6, -3, 0) }, cells.Keys.ToArray());
        Assert.Equal("Grid", cells[new Vector3Int(1, 1, 0)].name);
        Assert.EndsWith("cells: (1,1) (-6,-3)", screen);
    }
}
