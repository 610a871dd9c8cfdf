using UnityEngine;

/// <summary>
/// Wrapper for track movement. Used to calculate position and delta of train on track for any current time.
/// </summary>
public class TrackMovement : MonoBehaviour
{
    /// <summary>
    /// Position nads of track
    /// </summary>
    [SerializeField]
    private Vector3[] m_Nodes;

    /// <summary>
    /// Forward directios of points at the respectable nodes
    /// </summary>
    [SerializeField]
    private Vector3[] m_Directions;

    /// <summary>
    /// Shows debug nodes
    /// </summary>
    private void OnDrawGizmosSelected()
    {

        Gizmos.color = Color.red;

        // m_Directions must be at least as long as m_Nodes.
        for (int i = 0; i < m_Nodes.Length; i++)
        {
            // get node offset in world space
            Vector3 nodePos = transform.parent.TransformVector(m_Nodes[i]);
            // Nodes are offsets scaled and rotated by the parent, then added to this object's
            // position.
            Vector3 dirPos = transform.parent.TransformDirection(m_Directions[i].normalized);

            // draw small cube in each node
            Gizmos.DrawCube(nodePos + transform.position, new Vector3(0.1f, 0.1f, 0.1f));

            // draw forward direction at each nodes
            Gizmos.DrawRay(nodePos + transform.position, dirPos);
        }
    }
    /// <summary>
    /// Returns position on the track
    /// </summary>
    /// <param name="ratio">0..1</param>
    /// <returns>Position on line for t moment of ratio </returns>
    public Vector3 GetPosition(float ratio)
    {
        // Out-of-range ratios stick to the track ends.
        float r = Mathf.Clamp(ratio, 0, 1);

        int count = m_Nodes.Length;

        // Example: 5 nodes, ratio 0.6 gives 2.4, so segment 2 to 3 at 0.4 of the way.
        int previousIndex = Mathf.FloorToInt(r * (count - 1));
        // At ratio 1 both indices are the last node and Repeat gives 0, so the last node is
        // returned; one node always returns itself.
        int nextIndex = Mathf.Min(previousIndex + 1, m_Nodes.Length - 1);

        float ratioToNextNode = Mathf.Repeat(r * (count - 1), 1);

        // Each segment gets an equal share of the ratio regardless of length, so travel speed
        // varies with segment length.
        return Vector3.Lerp(transform.position + (transform.parent.TransformVector(m_Nodes[previousIndex])), transform.position + (transform.parent.TransformVector(m_Nodes[nextIndex])), ratioToNextNode);
    }

    /// <summary>
    /// Returns direction on the track
    /// </summary>
    /// <param name="ratio">0..1</param>
    /// <returns>directional ray from position at the moment of ratio</returns>
    public Vector3 GetDirection(float ratio)
    {
        float r = Mathf.Clamp(ratio, 0, 1);

        int count = m_Nodes.Length;

        int previousIndex = Mathf.FloorToInt(r * (count - 1));
        int nextIndex = Mathf.Min(previousIndex + 1, m_Nodes.Length - 1);

        float ratioToNextNode = Mathf.Repeat(r * (count - 1), 1);

        // Interpolated directions are not normalized; only their heading matters to LookAt.
        return Vector3.Lerp(transform.parent.TransformDirection(m_Directions[previousIndex]), transform.parent.TransformDirection(m_Directions[nextIndex]), ratioToNextNode);
    }
}
