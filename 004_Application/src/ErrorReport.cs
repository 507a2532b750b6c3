/*
 * Carries an error's message, origin, optional request id, retry flag, source exception and UTC
 * time, built only through static factory methods over three private constructors. Plain messages
 * are stored as given. General exceptions contribute their Message, which the shared handler's
 * description replaces when they are ProgrammingExceptions. REST exceptions get a message composed
 * from their ErrorResponse and keep their own timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Common.Exceptions;

public class ErrorReport
{
  /// <summary>
  /// One handler instance is shared by all reports and is used only to describe
  /// ProgrammingExceptions.
  /// </summary>
  private static readonly ProgrammingExceptionHandler handler = new ProgrammingExceptionHandler();
  private readonly string message;
  private Guid? requestId;
  private readonly bool isRetryable;
  private Exception innerException;
  private string origin;
  /// <summary>
  /// Set to the UTC time of construction; only the REST-exception constructor replaces it with the
  /// exception's own time.
  /// </summary>
  private DateTime timestamp = DateTime.UtcNow;

  private ErrorReport(
    string origin,
    Guid? requestId,
    string message,
    bool isRetryable = false)
  {
    this.Origin = origin;
    this.RequestId = requestId;
    this.message = message;
    this.IsRetryable = isRetryable;
  }

  private ErrorReport(
    string origin,
    Guid? requestId,
    Exception exception,
    bool isRetryable = false)
  {
    this.Origin = origin;
    this.RequestId = requestId;
    this.message = exception.Message;
    this.InnerException = exception;
    this.IsRetryable = isRetryable;
    // Checked after the generic message is stored, so a ProgrammingException's description
    // overrides exception.Message.
    if (exception is ProgrammingException programmingException)
      this.message = ErrorReport.handler.DescribeError(programmingException);
  }

  private ErrorReport(
    string origin,
    Guid? requestId,
    IxneZoRestException ex,
    bool isRetryable = false)
  {
    this.Origin = origin;
    this.RequestId = requestId;
    this.Timestamp = ex.Timestamp;
    this.InnerException = (Exception) ex;
    this.IsRetryable = isRetryable;
    string str;
    // A missing ErrorResponse yields a fixed message instead of reading Title, Detail or
    // InvalidParams.
    if (ex.ErrorResponse == null)
    {
      str = "ErrorResponse was null, fatal error";
    }
    else
    {
      // Each invalid parameter contributes its Reason, and the reasons are joined one per line
      // inside the InvalidParams quotes.
      string[] array = ((IEnumerable<InvalidParam>) ex.ErrorResponse.InvalidParams).Select<InvalidParam, string>((Func<InvalidParam, string>) (x => x.Reason)).ToArray<string>();
      str = $"Error response from server: Title: '{ex.ErrorResponse.Title}' Detail:'{ex.ErrorResponse.Detail}'. InvalidParams: '{string.Join(Environment.NewLine, array)}'";
    }
    this.message = str;
  }

  public string Message => this.message;

  public Guid? RequestId
  {
    get => this.requestId;
    private set => this.requestId = value;
  }

  public bool IsReportable => string.IsNullOrEmpty(this.Message) && !this.IsRetryable;

  public bool IsRetryable
  {
    get => this.isRetryable;
    init => this.isRetryable = value;
  }

  public Exception InnerException
  {
    get => this.innerException;
    private set => this.innerException = value;
  }

  public DateTime Timestamp
  {
    get => this.timestamp;
    private set => this.timestamp = value;
  }

  public string Origin
  {
    get => this.origin;
    private set => this.origin = value;
  }

  /// <summary>
  /// Same as CreateFromRestException with an empty origin and no request id.
  /// </summary>
  public static ErrorReport FromRestException(IxneZoRestException ex) => new ErrorReport(string.Empty, new Guid?(), ex);

  public static ErrorReport Create(string origin, Guid? requestId, string message) => new ErrorReport(origin, requestId, message);

  public static ErrorReport CreateFromRestException(string origin, Guid? requestId, IxneZoRestException ex) => new ErrorReport(origin, requestId, ex);

  public static ErrorReport CreateFromException(string origin, Guid? requestId, Exception exception) => new ErrorReport(origin, requestId, exception);

  /// <summary>
  /// The only factory that marks a report retryable; its message is empty.
  /// </summary>
  public static ErrorReport CreateTransient(string origin, Guid? requestId) => new ErrorReport(origin, requestId, string.Empty, true);

  public static ErrorReport Empty() => new ErrorReport(string.Empty, new Guid?(), string.Empty);

  public static ErrorReport CreateWithId(string origin, Guid? requestId) => new ErrorReport(origin, requestId, string.Empty);
}
