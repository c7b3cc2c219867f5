/*
 * Declares two empty MonoBehaviour components with no fields or behaviour.
 */
using UnityEngine;

public class T4MPartSC : MonoBehaviour
{
}

public class T4MPlantObjSC : MonoBehaviour
{
}
