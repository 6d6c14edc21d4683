/*
 * Exposes the soul controllers as an enumerable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface ISoulList {
    IEnumerable<ISoulController> Souls { get; }
    
}
