/*
 * Turns rectangles inside an area into non-overlapping pieces whose borders together tile the
 * whole area. Overlaps are first either merged or rejected. A Region then recursively cuts its
 * area along a gap line between pieces, and each new Region pushes its outermost pieces' borders
 * out to its own edges. The recursion ends when a region holds one piece, whose borders then match
 * that region.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace math
{
	/// <summary>
	/// Класс устраняет наложение прямоугольников. Все прямоугольники в случае пересечения разделяются на куски
	/// так, чтобы сумма всех кусков была равна площади исходного прямоугольника.
	/// </summary>
	public class AreaSplit
	{
		public class AreaPiece
		{
			/// <summary>
			/// The output rectangle, grown in place by Region; it must stay a field, because the
			/// code assigns borders.xMin and similar through list elements, which C# rejects for a
			/// property returning a struct.
			/// </summary>
			public Rect borders;
			public AreaPiece(Rect incRect)
			{
				borders = incRect;
				includedRect = incRect;
			}

			public override string ToString()
			{
				return string.Format("[AreaPiece: borders={0}  includedRect={1}]", borders, includedRect);
			}

			// прямоугольник, который включается в piece. Для склейки двух прямоугольников с одинаковыми запчастями
			public Rect includedRect { get; private set; }
		}

		class RectCoord : System.IComparable<RectCoord>
		{
			public RectCoord(AreaPiece ap, float coord)
			{
				areaPiece = ap;
				m_Coord = coord;
			}
			public AreaPiece areaPiece { get; private set; }

			/// <summary>
			/// Orders coordinates ascending; ties compare equal, so List.Sort may place them either
			/// way.
			/// </summary>
			public int CompareTo(RectCoord other)
			{
				if (other.m_Coord < m_Coord)
					return 1;
				else if (other.m_Coord > m_Coord)
					return -1;
				return 0;
			}

			public float GetCenterWith(RectCoord other)
			{
				return (m_Coord + other.m_Coord) * 0.5f;
			}

			float m_Coord;
		}

		class Region
		{
			public Region(Rect area, List<AreaPiece> pieces)
			{
				m_Area = area;
				m_Pieces = pieces;

				m_CoordsX = new List<RectCoord>(m_Pieces.Count * 2);
				m_CoordsY = new List<RectCoord>(m_Pieces.Count * 2);

				for (int i = 0; i < pieces.Count; ++i)
				{
					m_CoordsX.Add(new RectCoord(m_Pieces[i], m_Pieces[i].includedRect.xMin));
					m_CoordsX.Add(new RectCoord(m_Pieces[i], m_Pieces[i].includedRect.xMax));

					m_CoordsY.Add(new RectCoord(m_Pieces[i], m_Pieces[i].includedRect.yMin));
					m_CoordsY.Add(new RectCoord(m_Pieces[i], m_Pieces[i].includedRect.yMax));
				}

				m_CoordsX.Sort();
				m_CoordsY.Sort();

				int lastCoordInd = m_CoordsX.Count - 1;
				// After sorting, the piece owning the smallest coordinate is stretched to the
				// region's low edge and the piece owning the largest to its high edge; with no
				// pieces the list is empty and this indexing throws.
				m_CoordsX[0].areaPiece.borders.xMin = area.xMin;
				m_CoordsX[lastCoordInd].areaPiece.borders.xMax = area.xMax;
				m_CoordsY[0].areaPiece.borders.yMin = area.yMin;
				m_CoordsY[lastCoordInd].areaPiece.borders.yMax = area.yMax;
			}

			public void Split()
			{
				if (m_Pieces.Count == 1)
					return;	//this area piece reflects by itself

				int splitIndex = findSplitIndex(m_CoordsX);
				SplitLine splitLine = new SplitLine();
				// A vertical cut is tried first; a horizontal one is searched for only when no x
				// gap exists.
				splitLine.isX = (splitIndex > 0);

				if (!splitLine.isX)
					splitIndex = findSplitIndex(m_CoordsY);

				DebugUtils.Assert(splitIndex > 0, "[AreaSplit.Region] Overlapped rects. Can't handle this now");//rects overlapped. horizontal and vertical splitting not work. algo problem
				splitLine.coord = getSlitCoord(splitLine.isX ? m_CoordsX : m_CoordsY, splitIndex);


				Rect a1 = new Rect(m_Area);
				Rect a2 = new Rect(m_Area);
				// Example: area 0..10, A spanning x 1..3 and B spanning x 6..8; the gap after
				// index 1 gives a cut at 4.5, so A ends as x 0..4.5 and B as x 4.5..10, which
				// together cover the full area.
				if (splitLine.isX)
				{
					a1.xMax = splitLine.coord;
					a2.xMin = splitLine.coord;
				}
				else
				{
					a1.yMax = splitLine.coord;
					a2.yMin = splitLine.coord;
				}

				int pieceCount = createNewRegion(a1);
				pieceCount += createNewRegion(a2);

				DebugUtils.Assert(pieceCount == m_Pieces.Count, "[AreaSplit.Region] invalid areas!");
			}

			class SplitLine
			{
				public bool isX;
				public float coord;
			}

			int createNewRegion(Rect area)
			{
				List<AreaPiece> piecesInRect = new List<AreaPiece>();
				for (int i = 0; i < m_Pieces.Count; ++i)
				{
					// Membership is decided by each piece's original includedRect, not by its
					// already grown borders.
					if (RectHelper.Contains(area, m_Pieces[i].includedRect))
						piecesInRect.Add(m_Pieces[i]);
				}

				DebugUtils.Assert(piecesInRect.Count > 0, "[AreaSplit.Region] invalid split");

				Region areaRegion = new Region(area, piecesInRect);
				areaRegion.Split();

				return piecesInRect.Count;
			}


			/// <summary>
			/// Sweeps the sorted coordinates, adding a piece at its first edge and removing it at
			/// its second; when the open set empties, every piece seen so far has closed, so none
			/// spans coords[i] to coords[i+1]. Index 0 always opens a piece, so a found index is at
			/// least 1. The last coordinate is skipped, and -1 means there is no gap.
			/// </summary>
			int findSplitIndex(List<RectCoord> coords)
			{
				List<AreaPiece> overlappedAreas = new List<AreaPiece>();

				int count = coords.Count - 1;

				for (int i = 0; i < count; ++i)
				{
					int ind = overlappedAreas.IndexOf(coords[i].areaPiece);
					if (ind >= 0)
					{
						overlappedAreas.RemoveAt(ind);
						if (overlappedAreas.Count == 0)
							return i;
					}
					else
						overlappedAreas.Add(coords[i].areaPiece);
				}
				return -1;
			}

			float getSlitCoord(List<RectCoord> coords, int index)
			{
				DebugUtils.Assert(index < (coords.Count - 2), "[AreaSplit.Region] invalid slit index");
				// The cut lies at the midpoint between the closing edge and the next edge.
				return coords[index].GetCenterWith(coords[index + 1]);
			}

			Rect m_Area;
			List<RectCoord> m_CoordsX;
			List<RectCoord> m_CoordsY;
			List<AreaPiece> m_Pieces;
		}

		#region PUBLIC METHODS
		/// <summary>
		/// Разделяет прямоугольники на куски <see cref="AreaSplit.AreaPiece"/>, такие что ни один из кусков
		/// не пересекается с другим. Сумма площадей кусков равна площади конечного результата 
		/// - обширного прямоугольника <see cref="Rect"/> разделенного на части.
		/// </summary>
		/// <param name="area">Обширная область</param>
		/// <param name="rectangles">Блоки для разделения</param>
		public static List<AreaPiece> Split(Rect area, List<Rect> rectangles, bool joinIntersections)
		{
			AreaSplit split = new AreaSplit(area, rectangles, joinIntersections);
			return split.m_Pieces;
		}
		#endregion PUBLIC METHODS

		#region PRIVATE MEMBERS
		List<AreaPiece> m_Pieces;
		Rect m_Area;

		private AreaSplit(Rect area, List<Rect> rectangles, bool joinIntersections)
		{
			for (int i = 0; i < rectangles.Count; ++i)
			{
				DebugUtils.Assert(RectHelper.Contains(area, rectangles[i]), "[AreaSplit] area doesn't contain the rect: " + rectangles[i]);
				for (int j = i + 1; j < rectangles.Count; ++j)
				{
					if (joinIntersections)
					{
						if (RectHelper.Intersect(rectangles[i], rectangles[j]))
						{
							// An intersecting pair is replaced by its bounding rect, and the check
							// starts over, since the grown rect may now reach rects checked
							// before. Touching edges count as intersecting.
							rectangles[i] = RectHelper.JoinRects(rectangles[i], rectangles[j]);
							// When joining, the caller's list is changed in place: merged rects
							// replace entries and the absorbed ones are removed.
							rectangles.RemoveAt(j);
							i = -1; break;
						}
					}
					else
						DebugUtils.Assert(!RectHelper.Intersect(rectangles[i], rectangles[j]), "[AreaSplit] rectagles must not intersect each other: " + i + ", " + j);
				}
			}

			m_Pieces = new List<AreaPiece>(rectangles.Count);
			m_Area = area;
			for (int i = 0; i < rectangles.Count; ++i)
				m_Pieces.Add(new AreaPiece(rectangles[i]));

			Region a = new Region(m_Area, m_Pieces);
			a.Split();
		}

		/// <summary>
		/// Calls are removed unless the RUN_TEST symbol is defined; the check requires the tiled
		/// borders to add up to the area.
		/// </summary>
		[Conditional("RUN_TEST")]
		void test()
		{
			float testArea = 0.0f;

			for (int i = 0; i < m_Pieces.Count; ++i)
				testArea += m_Pieces[i].borders.GetArea();

			bool isValid = Mathf.Approximately(testArea, m_Area.GetArea());
			DebugUtils.Assert(isValid, "[AreaSplit] invalid algorithm work");

			UnityEngine.Debug.Log("[AreaSplit] Test successfully passed. Sum area: " + testArea);
		}
		#endregion PRIVATE MEMBERS
	}
}
