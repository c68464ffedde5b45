/*
 * Turns a polyline into dashes: it walks each edge in turn, alternating dash and gap pieces of
 * fixed lengths, and returns a flat array in which each consecutive pair of points is one drawn
 * piece. Whatever is left of a piece at a corner carries into the next edge through offset, so a
 * dash that spans a corner comes out as two pairs. With a non-positive dash or gap length each
 * edge is returned whole, and with fewer than two points the result is null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class LineSplitter
{
    /// <summary>
    /// offset is how far the pattern has already advanced into its first piece, which starts as a
    /// dash.
    /// </summary>
    public static Vector3[] SplitLine(
        Vector3[]               segments, 
        float                   segmentLength, 
        float                   space,
        float                   offset = 0, 
        bool                    keepFirstIfIncomplete = true, 
        bool                    keepLastIfIncomplete = true)
    {
        if (null != segments && segments.Length > 1)
        {
            var newSegments = new List<Vector3>();

            if (segmentLength > 0 && space > 0)
            {
                var isSpace = false;

                // A negative offset is raised by piece lengths until it is no longer negative,
                // switching the starting piece when the remaining amount exceeds the current one.
                while(offset < 0)
                    if(isSpace)
                    {
                        if(-offset > space)
                            isSpace = !isSpace;

                        offset += space ;
                    }
                    else
                    { 
                        if(-offset > segmentLength)
                            isSpace = !isSpace;

                        offset += segmentLength ;
                    }

                // A positive offset longer than the current piece is walked forward the same way,
                // so the first piece never starts behind the line's start.
                while(offset > (isSpace ? space : segmentLength))
                {
                    // For example, offset 4 with dash 2 and gap 1 becomes 2 into a gap, then 1
                    // into a dash, so the first dash drawn is 1 long.
                    offset -= isSpace ? space : segmentLength;
                    isSpace = !isSpace;
                }
                
                for (int i = 0; i < segments.Length - 1; ++i)
                {
                    var startPosition = segments[i];
                    var endPosition = segments[i + 1];

                    var direction = (endPosition - startPosition).normalized;
                    var localPosition = startPosition;

                    while (true)
                    {
                        var remainingDistance = (endPosition - localPosition).magnitude;
                        var segmentSize = isSpace ? space : segmentLength;

                        // The current piece ends inside this edge; for example, on an edge of
                        // length 4 with dash 2 and gap 1, a dash ends at 2 and a gap at 3.
                        if (remainingDistance > (segmentSize) - offset)
                        {
                            var newSegmentPosition = localPosition + direction * ((segmentSize) - offset);

                            if (!isSpace)
                            {
                                newSegments.Add(localPosition);
                                newSegments.Add(newSegmentPosition);
                            }
                                
                            localPosition = newSegmentPosition;
                            offset = 0;
                            isSpace = !isSpace;
                        }
                        else
                        {
                            if (!isSpace)
                            {
                                newSegments.Add(localPosition);
                                newSegments.Add(endPosition);
                            }
                                
                            // In that example the dash from 3 to 4 reaches the end of the edge
                            // with offset 1, so the next edge finishes it with 1 more.
                            offset += remainingDistance;
                            break;
                        }
                    }
                }

                if (!keepFirstIfIncomplete && newSegments.Count >= 2)
                {
                    var first = newSegments[0];
                    var second = newSegments[1];

                    // Only the first pair is tested, against the full dash length with a 0.001
                    // tolerance, so a dash cut short at a corner or by offset also counts as
                    // incomplete.
                    if (segmentLength - (second - first).magnitude > 0.001)
                    {
                        newSegments.RemoveRange(0, 2);
                    }
                }

                if (!keepLastIfIncomplete && newSegments.Count >= 2)
                {
                    var last = newSegments[newSegments.Count - 1];
                    var prevLast = newSegments[newSegments.Count - 2];

                    if (segmentLength - (prevLast - last).magnitude > 0.001)
                    {
                        newSegments.RemoveRange(newSegments.Count - 2, 2);
                    }
                }
                    
            }
            else // No space and no length define a full line:
            {
                for (int i = 0; i < segments.Length - 1; ++i)
                {
                    var prev = segments[i];
                    var next = segments[i + 1];
                    newSegments.Add(prev);
                    newSegments.Add(next);
                }
            }
                
            return newSegments.ToArray();
        }

        return null;
    }
}
