/*
 * Formats DateTime values with British English conventions, using one en-GB CultureInfo built once
 * by the static constructor and shared by the general, short-date and long-date methods.
 */
using System;
using System.Globalization;

public static class DateTimeExtensions
{
    static DateTimeExtensions()
    {
        enGB = new CultureInfo("en-GB");
    }

    public static string ToStringEnglishGB(this DateTime dateTime)
    {
        // With no format string, the culture's general pattern writes both date and time.
        return dateTime.ToString(enGB);
    }

    public static string ToShortDateStringEnglishGB(this DateTime dateTime)
    {
        return dateTime.ToString("d", enGB);
    }

    public static string ToLongDateStringEnglishGB(this DateTime dateTime)
    {
        return dateTime.ToString("D", enGB);
    }

    static CultureInfo enGB;
}
