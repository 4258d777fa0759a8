/*
 * WPF binding validation rule that rejects a value that is empty or whitespace only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Globalization;

using iC3D_Client.Controller;
using Alvavel.Libs.EonXLib;
using LorveVio.SharedComponent;
using iC3D_Client.Util;
using iC3D_Client.Data;

namespace iC3D_Client.View.Login
{
    public class NonEmptyValidation : ValidationRule
    {
        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            string str=(value as string);
            // Trimming first means input such as three spaces fails just like an empty string.
            if (str.Trim() == string.Empty)
            {
                return new ValidationResult(false, "This cannot be empty");
            }
            return ValidationResult.ValidResult;
        }
    }
}
