/*
 * Declares IndonetworkShowroomAddress, an empty class with no members or behavior.
 */
namespace Obsalin;

public class IndonetworkShowroomAddress
{
}
