using UnityEngine;

public static class CommonProcedure
{
    // Clones the template under instanceRoot (keeping its local transform and active state)
    // and returns the clone's component T.
    public static T CreateInstanceUnder<T>(GameObject instanceRoot, GameObject template) where T : Component
    {
        return Object.Instantiate(template, instanceRoot.transform).GetComponent<T>();
    }

    // The midpoint between the world positions of the two objects.
    public static Vector3 CalculateWorldPosBetween(GameObject a, Collider2D b)
    {
        Vector3 posA = a.transform.position;
        Vector3 posB = b.transform.position;
        return (posA + posB) * 0.5f;
    }

    public static void SetActive(GameObject obj, bool isActive)
    {
        if (obj.activeSelf != isActive)
        {
            obj.SetActive(isActive);
        }
    }
}
