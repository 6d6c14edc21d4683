// Stands in for Unity Test Tools (integration test runner): Pass/Fail record the result of each test
// object, for the host or a test to read, and log it.
using System.Collections.Generic;
using UnityEngine;

namespace UnityTest
{
    public enum TestResultState
    {
        Success,
        Failure
    }
}

public static class IntegrationTest
{
    /// <summary>
    /// The last result each test object reported.
    /// </summary>
    public static readonly Dictionary<GameObject, UnityTest.TestResultState> Results = new Dictionary<GameObject, UnityTest.TestResultState>();

    public static void Pass(GameObject go)
    {
        Results[go] = UnityTest.TestResultState.Success;
        Debug.Log("IntegrationTest passed: " + go.name);
    }

    public static void Fail(GameObject go)
    {
        Results[go] = UnityTest.TestResultState.Failure;
        Debug.Log("IntegrationTest failed: " + go.name);
    }
}
