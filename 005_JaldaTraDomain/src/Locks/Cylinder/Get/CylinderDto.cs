/*
 * Holds a cylinder type string together with its list of option strings.
 */
using System;
using System.Collections.Generic;

namespace JaldaTra.Domain.Locks.Cylinder.Get;

public class CylinderDto
{
    public List<string> Options { get; set; }

    public string Type { get; set; }
}
