/*
 * Exception that carries a message and, optionally, the exception that caused it.
 */
namespace VisualSafeMove2Configurations.Report {
  using System;

  public class ReportGenerationException : Exception {
    public ReportGenerationException(string message) : base(message) { }

    public ReportGenerationException(string message, Exception innerException) : base(message, innerException) { }
  }
}
