/*
 * Draws the aiming preview as a chain of node objects under m_Root. Raycasts against edge-layer
 * colliders find where a ball of the given radius would hit, reflect the direction and record up
 * to m_Reflections corner points. The first segment is filled with evenly spaced nodes and the
 * second with at most five. Nodes are reused children of m_Root, created from a loaded prefab only
 * when more are needed, and extra children are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game {

public class ShootSigntLine : MonoBehaviour
{
    [SerializeField] private Transform m_Root;

    private List<Vector3> m_PositionList;
    private GameObject m_Prefab;

    private Vector2 m_OriPosition;
    private Vector2 m_Direction;
    private float m_Radium;
    private float m_PositionZ;
    private int m_LineIndex;

    [SerializeField] private float m_Offset = 0.5f;
    private int m_Reflections = 2;

    private void Awake()
    {
        // The z is taken once; PositionTo3D places nodes 2 units further along z.
        m_PositionZ = transform.position.z;
        m_PositionList = new List<Vector3>();
    }

    public void SetOriAndDirection(Vector2 ori, Vector2 direction, float radium)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        m_OriPosition = ori;
        m_Direction = direction;
        m_Radium = radium;

        UpdateLine();
    }

    public Vector3 PositionTo3D(Vector2 position)
    {
        return new Vector3(position.x, position.y, m_PositionZ + 2);
    }

    private void UpdateLine()
    {
        // Keeps at least one reflection.
        m_Reflections = Mathf.Clamp(m_Reflections, 1, m_Reflections);

        Ray2D ray = new Ray2D(m_OriPosition, m_Direction);

        m_PositionList.Clear();
        m_PositionList.Add(PositionTo3D(m_OriPosition));

        Collider2D preCollider = null;
        RaycastHit2D hit;
        Vector2 direction;
        for (int i = 0; i < m_Reflections; i++)
        {
            // Only colliders on the edge layer are hit, within 100 units.
            hit = Physics2D.Raycast(ray.origin, ray.direction, 100, 1 << Define.LAYER_EDGE);

            if (hit.collider != null)
            {
                direction = Vector2.Reflect(ray.direction, hit.normal);

                // Backs the hit point off by the radius to approximate the ball's centre at
                // contact. A hit at (2,3) going (1,0) with radius 0.15 gives (1.85,3).
                Vector2 pos = hit.point - ray.direction * m_Radium;

                // The next ray starts one unit along the reflected direction, so it does not hit
                // the same surface at its own origin.
                ray = new Ray2D(pos + direction, direction);

                // A repeat hit on the same collider is not recorded, and i-- keeps it from using
                // up a reflection.
                if (hit.collider != preCollider)
                {
                    m_PositionList.Add(PositionTo3D(pos));
                    preCollider = hit.collider;
                }
                else
                {
                    i--;
                }
            }
            else
            {
                preCollider = null;
                // With no hit, the path ends one unit past the ray origin.
                m_PositionList.Add(PositionTo3D(ray.origin + ray.direction));
                break;
            }
        }

        m_LineIndex = 0;

        // The first segment has no node cap and the second is capped at five. The loop always adds
        // at least one point after the origin, so index 1 exists.
        DrawLine(m_PositionList[0], m_PositionList[1], -1);
        if (m_PositionList.Count > 2)
        {
            DrawLine(m_PositionList[1], m_PositionList[2], 5);
        }

        // Hides the children left over from a longer previous line.
        for (int i = m_LineIndex; i < m_Root.childCount; i++)
        {
            m_Root.GetChild(i).gameObject.SetActive(false);
        }
    }

    protected void DrawLine(Vector3 start,Vector3 end, int maxCount)
    {
        Vector3 dir = end - start;
        float dis = dir.magnitude;

        // With a length of 2.3 and an offset of 0.5, count is 4. Uncapped segments then spread
        // them 0.575 apart; capped ones keep the 0.5 spacing. There is always at least one node.
        int count = (int)(dis / m_Offset);
        if(maxCount > 0)
            count = Mathf.Min(maxCount, count);
        count = Mathf.Max(1, count);
        float offset = m_Offset;
        if(maxCount < 0)
        {
            offset = dis / count;
        }

        dir = dir.normalized * offset;
        for (int i = 0; i < count; i++)
        {
            Transform node = AllocateNode();
            // Node i sits at start plus i steps, so the last node stops one step short of the end.
            node.position = start + dir * i;
        }
    }

    protected Transform AllocateNode()
    {
        Transform node = null;
        // Children are reused in order; a new instance is created only past the existing child
        // count.
        if (m_LineIndex >= m_Root.childCount)
        {
            if(m_Prefab == null)
            {
                ResLoader loader = ResLoader.Allocate("ShootLine");
                m_Prefab = loader.LoadSync("LineNodePrefab") as GameObject;
            }

            node = GameObject.Instantiate(m_Prefab, m_Root).transform;
        }
        else
        {
            node = m_Root.GetChild(m_LineIndex);
            node.gameObject.SetActive(true);
        }

        m_LineIndex++;
        return node;
    }
}
}
