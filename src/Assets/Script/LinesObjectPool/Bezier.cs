using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Samples the curve once, when it is constructed; vertexs runs from the start point to the end
/// point.
/// </summary>
public class Bezier
{
    public List<Vector3> vertexs;

    /// <summary>
    /// 二阶贝塞尔曲线
    /// </summary>
    /// <param name="p0">起点</param>
    /// <param name="p1">控制点</param>
    /// <param name="p2">终点</param>
    /// <param name="vertexCount">顶点个数</param>
    public Bezier(Vector3 p0,Vector3 p1,Vector3 p2,float vertexCount)
    {
        vertexs = new List<Vector3>();
        // This is the t step between vertices, so the last vertex lands on t=1. For example, 5
        // vertices give a step of 0.25. A vertexCount of 1 makes the step infinite and the single
        // point NaN.
        float temp = 1 / (vertexCount - 1);

        for (int i=0;i<vertexCount;i++)
        {
            vertexs.Add(GetPoint(p0, p1, p2, i * temp));

        }
    }

    /// <summary>
    /// 三阶贝塞尔曲线
    /// </summary>
    /// <param name="p0">起点</param>
    /// <param name="p1">控制点</param>
    /// <param name="p2">控制点</param>
    /// <param name="p3">终点</param>
    /// <param name="vertexCount">顶点个数</param>
    public Bezier(Vector3 p0, Vector3 p1, Vector3 p2,Vector3 p3, float vertexCount)
    {
        vertexs = new List<Vector3>();
        float temp = 1 / (vertexCount - 1);

        for (int i = 0; i < vertexCount; i++)
        {
            vertexs.Add(GetPoint(p0, p1, p2,p3, i * temp));

        }
    }

    /// <summary>
    /// 二阶贝塞尔曲线
    /// </summary>
    /// <param name="p0">起点</param>
    /// <param name="p1">控制点</param>
    /// <param name="p2">终点</param>
    /// <param name="t">时间 0-1 </param>
    /// <returns></returns>
    private Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
      
        
        float it = 1 - t;
        // Weights are (1-t)², 2t(1-t) and t², which sum to 1. At t=0.5 they are 0.25, 0.5 and
        // 0.25.
        Vector3 p =
            p0 * Mathf.Pow(it, 2) +
             2 * p1 * t * it +
            p2 * Mathf.Pow(t, 2);
        return p;

    }

    /// <summary>
    /// 三阶贝塞尔曲线
    /// </summary>
    /// <param name="p0">起点</param>
    /// <param name="p1">控制点</param>
    /// <param name="p2">控制点</param>
    /// <param name="p3">终点</param>
    /// <param name="t">时间 0-1 </param>
    /// <returns></returns>
    private Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2,Vector3 p3, float t)
    {


        float it = 1 - t;
        // Weights are (1-t)³, 3t(1-t)², 3t²(1-t) and t³. At t=0.5 they are 1/8, 3/8, 3/8 and 1/8.
        Vector3 p =
            p0 * Mathf.Pow(it, 3) +
             3 * p1 * t*Mathf.Pow(it, 2) +
             3 * p2 * Mathf.Pow(t, 2)*it+
            p3 * Mathf.Pow(t, 3);
        return p;

    }
}
