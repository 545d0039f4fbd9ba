/*
 * Validates DNI-style identity strings by computing the NIF check letter, the number modulo 23
 * indexed into a fixed letter table, and keeps two process-wide static fields. validaDni
 * normalises the input, turning a leading X, Y or Z into 0, 1 or 2 and dropping a trailing letter,
 * then passes the digits to CalculaLetraNIF and compares letters. Both methods report failures
 * through their string result rather than throwing.
 */
namespace Digitalización {
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    
    
    [Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    internal sealed class modGeneral {
	
	/// <summary>
	/// Static mutable state shared by every caller of this module, starting false and empty.
	/// </summary>
	public static bool añadidoInteresado = false;
	
	public static string dniAñadido = "";
	
	/// <summary>
	/// Returns one of three kinds of string: the lone check letter when none was typed, "" when the
	/// typed letter matches, or a Spanish error sentence. For example, "12345678Z" gives "", while
	/// "12345678A" gives a message naming Z.
	/// </summary>
	public static string validaDni(string dni) {
		string functionReturnValue = default(string);
		string ndi = "";
		string validar = "";
		string letranif = "";
		
		try {
			// Only digits pass this check; a value with a sign, decimal point or space, like
			// "1234.567", goes on to the letter checks below.
			if (System.Text.RegularExpressions.Regex.IsMatch(dni, "^[0-9]+$")) {
				if ((dni.Length == 8)) {
					letranif = CalculaLetraNIF(dni);
					validar = letranif;
				}
				else {
					validar = "El dni no tiene la longitud correcta, debe contener 8 caractéres numéricos.";
				}
			}
			else {
				if (((dni.Length == 8) 
							|| (dni.Length == 9))) {
					if ((Information.IsNumeric(dni.Substring(0, 1)) == false)) {
						switch (dni.Substring(0, 1)) {
							case "X":
								// Replace swaps every X in the string, not just the first. For
								// "X1234567L" the last character is cut, leaving "01234567", and
								// 1234567 % 23 = 19 selects "L".
								if ((Information.IsNumeric(dni.Substring((dni.Length - 1), 1)) == true)) {
									ndi = dni.Replace("X", "0");
								}
								else {
									ndi = dni.Replace("X", "0").Substring(0, (dni.Length - 1));
								}
								break;
							case "Y":
								if ((Information.IsNumeric(dni.Substring((dni.Length - 1), 1)) == true)) {
									ndi = dni.Replace("Y", "1");
								}
								else {
									ndi = dni.Replace("Y", "1").Substring(0, (dni.Length - 1));
								}
								break;
							case "Z":
								if ((Information.IsNumeric(dni.Substring((dni.Length - 1), 1)) == true)) {
									ndi = dni.Replace("Z", "2");
								}
								else {
									ndi = dni.Replace("Z", "2").Substring(0, (dni.Length - 1));
								}
								break;
							default:
								validar = "La primera letra no es X, Y o Z.";
								break;
						}
					}
					else {
						ndi = dni.Substring(0, (dni.Length - 1));
					}
					// An empty validar means no error was set above, so the prefix was X, Y, Z or
					// a digit.
					if ((validar.ToString().Trim() == "")) {
						letranif = CalculaLetraNIF(ndi);
						// A numeric last character means no letter was typed, so the computed
						// letter is returned; without one the number is not a DNI.
						if ((Information.IsNumeric(dni.Substring((dni.Length - 1), 1).ToString().Trim().ToUpper()) == false)) {
							if ((letranif.ToString().Trim().ToUpper() != dni.Substring((dni.Length - 1), 1).ToString().Trim().ToUpper())) {
								validar = (("La letra " 
											+ (dni.Substring((dni.Length - 1), 1).ToString().Trim().ToUpper() + (" introducida no es correcta, la letra correcta del dni es: " 
											+ letranif.ToString().Trim().ToUpper()))));
							}
							else {
								validar = "";
							}
						}
						else if (letranif == "") {
							validar = "El dni no es correcto.";
						}
						else {
							validar = letranif;
						}
					}
				}
				else {
					validar = "El dni no tiene la longitud correcta.";
				}
			}
		}
		catch (System.Exception ex) {
			// Records the exception in the Visual Basic Err state and then clears it; a null dni
			// reaches here through Regex.IsMatch.
			ProjectData.SetProjectError(ex);
			validar = (("Sucedió un error no controlado al validar el dni. ERROR: " 
						+ ex.Message));
			ProjectData.ClearProjectError();
		}
		finally {
			functionReturnValue = validar;
		}
		return functionReturnValue;
	}
	
	public static string CalculaLetraNIF(string DNI) {
		string functionReturnValue;
		
		string letranif = "";
		try {
			// Both tests must hold for the empty result, so a numeric string of another length,
			// such as "1234567", still reaches the modulus.
			if ((DNI.Length != 8) 
						&& (Information.IsNumeric(DNI) == false)) {
				letranif = "";
			}
			else {
				// The remainder 0..22 indexes the 23-letter table, e.g. 12345678 % 23 = 14 gives
				// "Z". Only digits parse, so a sign, decimal point or space ends in the catch.
				letranif = "TRWAGMYFPDXBNJZSQVHLCKE".Substring(Convert.ToInt32(long.Parse(DNI, System.Globalization.NumberStyles.None) % 23), 1);
			}
		}
		catch (System.Exception ex) {
			ProjectData.SetProjectError(ex);
			letranif = "";
			ProjectData.ClearProjectError();
		}
		finally {
			functionReturnValue = letranif;
		}
		return functionReturnValue;
	}
}
}
