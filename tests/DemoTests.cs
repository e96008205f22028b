/*
 * Each test starts a fresh scene with Player.Start, drives it with commands and checks the screen
 * text Player returns. The three tests cover a clicked link dragged by the pointer, the dropdown
 * button's report, and two input validators.
 */
using Xunit;

public class DemoTests
{
    [Fact]
    public void ClickedLinkFollowsThePointerUntilTheNextClick()
    {
        Player.Start();
        Player.Click("DemoText", "this");
        var dragged = Player.Play("mouse 110 33 0.2");
        // Moving the pointer to row 33 carries 'this' there and leaves a gap where it stood on row
        // 38; the next click puts it back.
        Assert.Contains("    38 | Drag      word\n    33 |           this\n", dragged);
        Assert.Contains("    38 | Drag this word\n", Player.Play("click"));
    }

    [Fact]
    public void DropdownButtonShowsTheChoiceOrAsksForOne()
    {
        Player.Start();
        Assert.Contains("| Error: Please make a selection", Player.Play("send DropdownSample OnButtonClick"));
        var chosen = Player.Play("select DropdownWithoutPlaceholder 2", "select DropdownWithPlaceholder 1", "send DropdownSample OnButtonClick");
        Assert.Contains("    34 | Selected values:\n    33 | 2 - 1\n", chosen);
    }

    [Fact]
    public void ValidatorsKeepDigitsAndFormatAPhoneNumber()
    {
        Player.Start();
        // Typing 'a1b2' into the digit field keeps only 1 and 2. An eleventh digit leaves the
        // formatted phone line unchanged.
        var typed = Player.Play("type DigitInput a1b2", "type PhoneInput 1234567890", "type PhoneInput 5");
        Assert.Contains("DigitInput at (100, 26)\n    26 | 12\n", typed);
        Assert.Contains("    24 | (123) 456-7890\n", typed);
    }
}
