using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class representing a single letter from a Bitmap Font.
/// </summary>

[System.Serializable]
public class BMGlyph
{
	public int index;		// Char as an int -- for example 'A' is 65
	public int x;			// Lower-left position of the glyph within the texture
	public int y;			// Lower-left position of the glyph within the texture
	public int width;		// Width of the glyph within the texture
	public int height;		// Height of the glyph within the texture
	public int offsetX;		// Horizontal glyph offset when generating the mesh
	public int offsetY;		// Vertical glyph offset when generating the mesh
	public int advance;		// How much to advance after this character
	public int channel;		// Is this within the red, green, blue, or alpha channel?

	/// <summary>
	/// Flat pairs of previousChar then amount; the length must stay even.
	/// </summary>
	public List<int> kerning;

	/// <summary>
	/// Convenience function -- get the amount of kerning between the two specified characters.
	/// </summary>

	public int GetKerning (int previousChar)
	{
		// A previousChar of 0 means there is no previous char, so there is no kerning.
		if (kerning != null && previousChar != 0)
		{
			for (int i = 0, imax = kerning.Count; i < imax; i += 2)
				if (kerning[i] == previousChar) return kerning[i + 1];
		}
		return 0;
	}

	/// <summary>
	/// Set the kerning value.
	/// </summary>

	public void SetKerning (int previousChar, int amount)
	{
		if (kerning == null) kerning = new List<int>();
		// Updates an existing pair rather than adding a duplicate key.
		for (int i = 0; i < kerning.Count; i += 2)
		{
			if (kerning[i] == previousChar)
			{
				kerning[i + 1] = amount;
				return;
			}
		}
		kerning.Add(previousChar);
		kerning.Add(amount);
	}

	/// <summary>
	/// Trim the glyph by the specified amount.
	/// </summary>

	public void Trim (int xMin, int yMin, int xMax, int yMax)
	{
		// Far edges are taken before the near-side cut moves x and y, so the max trims use the
		// original extent.
		int x1 = x + width;
		int y1 = y + height;

		if (x < xMin)
		{
			int cut = xMin - x;
			x += cut;
			width -= cut;
			// Raising the offset by the cut keeps the remaining pixels in the same place on
			// screen.
			offsetX += cut;
		}

		if (y < yMin)
		{
			int cut = yMin - y;
			y += cut;
			height -= cut;
			offsetY += cut;
		}

		if (x1 > xMax) width -= x1 - xMax;
		if (y1 > yMax) height -= y1 - yMax;
	}
}
