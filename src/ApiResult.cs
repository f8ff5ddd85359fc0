/// <summary>
/// Settable record of a success flag, an error message, two code strings and an elapsed time.
/// </summary>
public class ApiResult
{
    public string ActCode { get; set; }
    public string Ver { get; set; }
    public bool IsSuccess { get; set; }
    public string ErrorMessage { get; set; }

    public double ProcessElapsed { get; set; }
}
