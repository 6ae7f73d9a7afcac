/*
 * Declares a class with no fields or methods.
 */
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;

public class CustumProfiler
{
}
