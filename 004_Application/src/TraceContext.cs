/*
 * Mutable holder of four Guid identifiers, each Guid.Empty until set.
 */
using System;

public class TraceContext
{
  public Guid TraceId { get; set; }

  public Guid SpanId { get; set; }

  public Guid ParentId { get; set; }

  public Guid SessionId { get; set; }
}
