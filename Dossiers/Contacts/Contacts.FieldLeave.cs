using System;
using System.Windows.Forms;

namespace Dossiers.Contacts
{
    partial class Contacts
    {
        private void TXTHOProjectName_Leave(object sender, EventArgs e)
        {
            TXTHOProjectName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHONamayandegiEmail_Leave(object sender, EventArgs e)
        {
            TXTHONamayandegiEmail.BackColor = System.Drawing.Color.White;
        }
        private void TXTHONamayandegiManagerName_Leave(object sender, EventArgs e)
        {
            TXTHONamayandegiManagerName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHONamayandegiFax_Leave(object sender, EventArgs e)
        {
            TXTHONamayandegiFax.BackColor = System.Drawing.Color.White;
        }
        private void TXTHONamayandegiURL_Leave(object sender, EventArgs e)
        {
            TXTHONamayandegiURL.BackColor = System.Drawing.Color.White;
        }
        private void TXTHONamayandegiTel_Leave(object sender, EventArgs e)
        {
            TXTHONamayandegiTel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHONamayandegiAddress_Leave(object sender, EventArgs e)
        {
            TXTHONamayandegiAddress.BackColor = System.Drawing.Color.White;
        }
        private void TXTHONamayandegiName_Leave(object sender, EventArgs e)
        {
            TXTHONamayandegiName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOTolidiEmail_Leave(object sender, EventArgs e)
        {
            TXTHOTolidiEmail.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOTolidiManagerName_Leave(object sender, EventArgs e)
        {
            TXTHOTolidiManagerName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOTolidiFax_Leave(object sender, EventArgs e)
        {
            TXTHOTolidiFax.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOTolidiTel_Leave(object sender, EventArgs e)
        {
            TXTHOTolidiTel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOTolidiFactoryAddress_Leave(object sender, EventArgs e)
        {
            TXTHOTolidiFactoryAddress.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOTolidiOfficeAddress_Leave(object sender, EventArgs e)
        {
            TXTHOTolidiOfficeAddress.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOTolidiName_Leave(object sender, EventArgs e)
        {
            TXTHOTolidiName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOFactoryEmail_Leave(object sender, EventArgs e)
        {
            TXTHOFactoryEmail.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOFactoryURL_Leave(object sender, EventArgs e)
        {
            TXTHOFactoryURL.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOFactoryFax_Leave(object sender, EventArgs e)
        {
            TXTHOFactoryFax.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOFactoryTel_Leave(object sender, EventArgs e)
        {
            TXTHOFactoryTel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOFactoryAddress_Leave(object sender, EventArgs e)
        {
            TXTHOFactoryAddress.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOFactoryMAnagerName_Leave(object sender, EventArgs e)
        {
            TXTHOFactoryMAnagerName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOUnitsDescription_Leave(object sender, EventArgs e)
        {
            TXTHOUnitsDescription.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOUnitsAddress_Leave(object sender, EventArgs e)
        {
            TXTHOUnitsAddress.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOUnitsManagerName_Leave(object sender, EventArgs e)
        {
            TXTHOUnitsManagerName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOUnitsDakheli_Leave(object sender, EventArgs e)
        {
            TXTHOUnitsDakheli.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOUnitsTel_Leave(object sender, EventArgs e)
        {
            TXTHOUnitsTel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOUnitsName_Leave(object sender, EventArgs e)
        {
            TXTHOUnitsName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOEmail_Leave(object sender, EventArgs e)
        {
            TXTHOEmail.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOURL_Leave(object sender, EventArgs e)
        {
            TXTHOURL.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOFax_Leave(object sender, EventArgs e)
        {
            TXTHOFax.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOTel_Leave(object sender, EventArgs e)
        {
            TXTHOTel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOMainOfficeAddress_Leave(object sender, EventArgs e)
        {
            TXTHOMainOfficeAddress.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOISO_Leave(object sender, EventArgs e)
        {
            TXTHOISO.BackColor = System.Drawing.Color.White;
        }
        private void TXTHORotbeh_Leave(object sender, EventArgs e)
        {
            TXTHORotbeh.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOManagerName_Leave(object sender, EventArgs e)
        {
            TXTHOManagerName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOWorkType_Leave(object sender, EventArgs e)
        {
            TXTHOWorkType.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOEqtesadiCode_Leave(object sender, EventArgs e)
        {
            TXTHOEqtesadiCode.BackColor = System.Drawing.Color.White;
        }
        private void TXTHOName_Leave(object sender, EventArgs e)
        {
            TXTHOName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAOtherDescription_Leave(object sender, EventArgs e)
        {
            TXTHAOtherDescription.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAOtherBimehNo_Leave(object sender, EventArgs e)
        {
            TXTHAOtherBimehNo.BackColor = System.Drawing.Color.White;
        }
        private void comboBoxEx6_Leave(object sender, EventArgs e)
        {
            comboBoxEx6.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAOtherGovahinamehMotor_Leave(object sender, EventArgs e)
        {
            TXTHAOtherGovahinamehMotor.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAOtherGovahinamehNo_Leave(object sender, EventArgs e)
        {
            TXTHAOtherGovahinamehNo.BackColor = System.Drawing.Color.White;
        }
        private void comboBoxEx7_Leave(object sender, EventArgs e)
        {
            comboBoxEx7.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAOtherGozarnameh_Leave(object sender, EventArgs e)
        {
            TXTHAOtherGozarnameh.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAZamenDescription_Leave(object sender, EventArgs e)
        {
            TXTHAZamenDescription.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAZamenMadrak_Leave(object sender, EventArgs e)
        {
            TXTHAZamenMadrak.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAZamenNationalCode_Leave(object sender, EventArgs e)
        {
            TXTHAZamenNationalCode.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAZamenTel_Leave(object sender, EventArgs e)
        {
            TXTHAZamenTel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAZamenName_Leave(object sender, EventArgs e)
        {
            TXTHAZamenName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAZamenAddress_Leave(object sender, EventArgs e)
        {
            TXTHAZamenAddress.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAMoarefName_Leave(object sender, EventArgs e)
        {
            TXTHAMoarefName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAMoarefTel_Leave(object sender, EventArgs e)
        {
            TXTHAMoarefTel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAChildBirthDate_Leave(object sender, EventArgs e)
        {
            TXTHAChildBirthDate.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAChildGender_Leave(object sender, EventArgs e)
        {
            TXTHAChildGender.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAChildNationalCode_Leave(object sender, EventArgs e)
        {
            TXTHAChildNationalCode.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAChildBirthPlace_Leave(object sender, EventArgs e)
        {
            TXTHAChildBirthPlace.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAChildName_Leave(object sender, EventArgs e)
        {
            TXTHAChildName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarReshteh_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarReshteh.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarEducation_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarEducation.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarNAtionalCode_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarNAtionalCode.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarBirthPlace_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarBirthPlace.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarSHSH_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarSHSH.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarBirthDate_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarBirthDate.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarFatherName_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarFatherName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarMostar_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarMostar.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarFamily_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarFamily.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAHamsarName_Leave(object sender, EventArgs e)
        {
            TXTHAHamsarName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqDescription_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqDescription.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqSalary_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqSalary.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqManagerName_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqManagerName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqEllat_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqEllat.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqTel_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqTel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqAddress_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqAddress.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqSemat_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqSemat.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqEndDate_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqEndDate.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqStartDate_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqStartDate.BackColor = System.Drawing.Color.White;
        }
        private void TXTHASavabeqName_Leave(object sender, EventArgs e)
        {
            TXTHASavabeqName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAAmoozeshEndDate_Leave(object sender, EventArgs e)
        {
            TXTHAAmoozeshEndDate.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAAmoozeshStartDate_Leave(object sender, EventArgs e)
        {
            TXTHAAmoozeshStartDate.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAAmoozeshNomreh_Leave(object sender, EventArgs e)
        {
            TXTHAAmoozeshNomreh.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAAmoozeshInstitueName_Leave(object sender, EventArgs e)
        {
            TXTHAAmoozeshInstitueName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAAmoozeshName_Leave(object sender, EventArgs e)
        {
            TXTHAAmoozeshName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAPajhooheshDescription_Leave(object sender, EventArgs e)
        {
            TXTHAPajhooheshDescription.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAPajhooheshDate_Leave(object sender, EventArgs e)
        {
            TXTHAPajhooheshDate.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAPajhooheshType_Leave(object sender, EventArgs e)
        {
            TXTHAPajhooheshType.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAPajhooheshName_Leave(object sender, EventArgs e)
        {
            TXTHAPajhooheshName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAEducationMoadel_Leave(object sender, EventArgs e)
        {
            TXTHAEducationMoadel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAEducationEndDate_Leave(object sender, EventArgs e)
        {
            TXTHAEducationEndDate.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAEducationStartDate_Leave(object sender, EventArgs e)
        {
            TXTHAEducationStartDate.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAEducationUniversityName_Leave(object sender, EventArgs e)
        {
            TXTHAEducationUniversityName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAEducationGerayesh_Leave(object sender, EventArgs e)
        {
            TXTHAEducationGerayesh.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAEducationReshteh_Leave(object sender, EventArgs e)
        {
            TXTHAEducationReshteh.BackColor = System.Drawing.Color.White;
        }
        private void comboBoxEx3_Leave(object sender, EventArgs e)
        {
            comboBoxEx3.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkDescription_Leave(object sender, EventArgs e)
        {
            TXTHAWorkDescription.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkSemat_Leave(object sender, EventArgs e)
        {
            TXTHAWorkSemat.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkBakhsh_Leave(object sender, EventArgs e)
        {
            TXTHAWorkBakhsh.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkType_Leave(object sender, EventArgs e)
        {
            TXTHAWorkType.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkPostalCode_Leave(object sender, EventArgs e)
        {
            TXTHAWorkPostalCode.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkFax_Leave(object sender, EventArgs e)
        {
            TXTHAWorkFax.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkDakheli_Leave(object sender, EventArgs e)
        {
            TXTHAWorkDakheli.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkTel_Leave(object sender, EventArgs e)
        {
            TXTHAWorkTel.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkAddress_Leave(object sender, EventArgs e)
        {
            TXTHAWorkAddress.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkManager_Leave(object sender, EventArgs e)
        {
            TXTHAWorkManager.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAWorkName_Leave(object sender, EventArgs e)
        {
            TXTHAWorkName.BackColor = System.Drawing.Color.White;
        }
        private void TXTHAName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAFamily.Focus();
            }
        }
        private void TXTHAFamily_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAName.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAMostar.Focus();
            }
        }
        private void TXTHAMostar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAFamily.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAFatherName.Focus();
            }
        }
        private void TXTHAFatherName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAMostar.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHABirthDate.Focus();
            }
        }
        private void TXTHABirthDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAFatherName.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHASHSH.Focus();
            }
        }
        private void TXTHASHSH_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHABirthDate.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHANationalCode.Focus();
            }
        }
        private void checkBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHANationalCode.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHABirthPlace.Focus();
            }
        }
        private void TXTHABirthPlace_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                checkBox1.Focus();
            }
            if (e.KeyCode == Keys.Enter)
            {
                TXTHAGender.Focus();
            }
        }
        private void TXTHAGender_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                TXTHASHSHSeri.Focus();
            }
        }
        private void TXTHASHSHSeri_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAGender.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAHomeAddress.Focus();
            }
        }
        private void TXTHAHomeAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHASHSHSeri.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAHomePostalCode.Focus();
            }
        }
        private void TXTHAHomePostalCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAHomeAddress.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAFax.Focus();
            }
        }
        private void TXTHAFax_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAHomePostalCode.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWebLog.Focus();
            }
        }
        private void TXTHAWebLog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAFax.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAHomeTel.Focus();
            }
        }
        private void TXTHAHomeTel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWebLog.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAMobile.Focus();
            }
        }
        private void TXTHAMobile_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAHomeTel.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAEmail.Focus();
            }
        }
        private void TXTHAEmail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAMobile.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAURL.Focus();
            }
        }
        private void TXTHAURL_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAEmail.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkName.Focus();
            }
        }
        private void TXTHAWorkName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAURL.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkManager.Focus();
            }
        }
        private void TXTHAWorkManager_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWorkName.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkAddress.Focus();
            }
        }
        private void TXTHAWorkAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWorkManager.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkTel.Focus();
            }
        }
        private void TXTHAWorkTel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWorkAddress.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkDakheli.Focus();
            }
        }
        private void TXTHAWorkDakheli_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWorkTel.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkFax.Focus();
            }
        }
        private void TXTHAWorkFax_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWorkDakheli.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkPostalCode.Focus();
            }
        }
        private void TXTHAWorkPostalCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWorkFax.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkType.Focus();
            }
        }
        private void TXTHAWorkType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWorkPostalCode.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkBakhsh.Focus();
            }
        }
        private void TXTHAWorkBakhsh_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWorkType.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkSemat.Focus();
            }
        }
        private void TXTHAWorkSemat_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAWorkBakhsh.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAWorkDescription.Focus();
            }
        }
        private void comboBoxEx3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                TXTHAEducationReshteh.Focus();
            }
        }
        private void TXTHAEducationReshteh_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                comboBoxEx3.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAEducationGerayesh.Focus();
            }
        }
        private void TXTHAEducationGerayesh_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAEducationReshteh.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAEducationUniversityName.Focus();
            }
        }
        private void TXTHAEducationUniversityName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAEducationGerayesh.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAEducationStartDate.Focus();
            }
        }
        private void TXTHAEducationStartDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAEducationUniversityName.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAEducationEndDate.Focus();
            }
        }
        private void TXTHAEducationEndDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAEducationStartDate.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                TXTHAEducationMoadel.Focus();
            }
        }
        private void TXTHAEducationMoadel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                TXTHAEducationEndDate.Focus();
            }
            if (e.KeyCode == Keys.Enter | e.KeyCode == Keys.Down)
            {
                checkBox2.Focus();
            }
        }
    }
}
